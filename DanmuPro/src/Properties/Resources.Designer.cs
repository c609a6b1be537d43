namespace DanmuPro.Properties {
    // Strongly typed access to Properties/Resources.resx (the ProgressIndicator animation AnimatedGIFControl shows).
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DanmuPro.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap ProgressIndicator {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ProgressIndicator")));
            }
        }
    }
}
