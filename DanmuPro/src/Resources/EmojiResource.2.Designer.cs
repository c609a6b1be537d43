namespace DanmuPro.Resources {
    internal partial class EmojiResource {

        internal static System.Drawing.Bitmap a9 {
            get {
                object obj = ResourceManager.GetObject("a9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ae {
            get {
                object obj = ResourceManager.GetObject("ae", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string EmojiMapping {
            get {
                return ResourceManager.GetString("EmojiMapping", resourceCulture);
            }
        }
    }
}
