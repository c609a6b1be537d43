// Stand-in for Prism 4's NotificationObject (package not served). Prism keeps it in
// Microsoft.Practices.Prism.ViewModel; DanmuPro's only user imports Microsoft.Practices.Prism.Commands,
// so it is placed there.
using System.ComponentModel;

namespace Microsoft.Practices.Prism.Commands
{
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        /// <summary>
        /// No RaisePropertyChanged here, unlike Prism's NotificationObject.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
