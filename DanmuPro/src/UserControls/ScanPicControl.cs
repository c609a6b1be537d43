// Rotating advert pictures on the main window; a click asks for the template the picture shows.
using DanmuPro.Model;
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace DanmuPro.UserControls
{
    public class ScanPicControl : UserControl
    {
        public delegate void ImageClick(string mid);

        /// <summary>Raised with the Id of the picture clicked.</summary>
        internal event ImageClick OnImageClick;

        private readonly Image _image = new Image() { Stretch = System.Windows.Media.Stretch.Uniform, Cursor = Cursors.Hand };
        /// <summary>
        /// Five seconds per picture. It only runs when there are two or more pictures.
        /// </summary>
        private readonly DispatcherTimer _timer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(5) };
        private MoveAdvModel _model;
        private int _index;

        public ScanPicControl()
        {
            Content = _image;
            // Show wraps _index + 1, so after the last picture the first comes back.
            _timer.Tick += (s, e) => Show(_index + 1);
            _image.MouseLeftButtonUp += (s, e) =>
            {
                // The count check also covers a click after RefreshControl was given a null or
                // empty model, when _index is left over from the previous list.
                if (_model != null && _index < _model.List.Count)
                    OnImageClick?.Invoke(_model.List[_index].Id);
            };
        }

        /// <summary>Shows the adverts of model one after another, starting with the first.</summary>
        internal void RefreshControl(MoveAdvModel model)
        {
            // Stopped before the checks, so a null or empty model leaves no timer running that
            // would call Show on it.
            _timer.Stop();
            _model = model;
            if (model == null || model.List == null || model.List.Count == 0)
                return;
            Show(0);
            if (model.List.Count > 1)
                _timer.Start();
        }

        private void Show(int index)
        {
            // With 3 pictures, index 3 wraps to 0.
            _index = index % _model.List.Count;
            MoveAdvModel.Cell cell = _model.List[_index];
            // The local copy is used only if its file exists. Otherwise the Display address is
            // used.
            string source = !string.IsNullOrEmpty(cell.Local) && File.Exists(cell.Local) ? cell.Local : cell.Display;
            try
            {
                _image.Source = string.IsNullOrEmpty(source) ? null : new BitmapImage(new Uri(source, UriKind.RelativeOrAbsolute));
            }
            catch (Exception)
            {
                // A picture that fails to load shows nothing, and the timer still moves on.
                _image.Source = null;
            }
        }
    }
}
