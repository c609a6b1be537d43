namespace DanmuPro.Resources {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    internal partial class EmojiResource {
        
        internal static System.Drawing.Bitmap _1f92c {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f92c", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f92d {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f92d", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f92e {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f92e", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f92f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f92f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f930 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f930", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f931 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f931", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f932 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f932", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f933 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f933", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f934 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f934", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f935 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f935", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f936 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f936", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f937 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f937", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f937_1f3fb_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f937_1f3fb_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f937_1f3fb_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f937_1f3fb_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f937_1f3fc_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f937_1f3fc_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f937_1f3fc_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f937_1f3fc_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f937_1f3fd_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f937_1f3fd_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f937_1f3fd_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f937_1f3fd_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f937_1f3fe_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f937_1f3fe_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f937_1f3fe_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f937_1f3fe_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f937_1f3ff_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f937_1f3ff_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f937_1f3ff_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f937_1f3ff_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f937_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f937_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f937_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f937_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f938 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f938", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f938_1f3fb_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f938_1f3fb_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f938_1f3fb_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f938_1f3fb_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f938_1f3fc_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f938_1f3fc_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f938_1f3fc_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f938_1f3fc_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f938_1f3fd_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f938_1f3fd_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f938_1f3fd_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f938_1f3fd_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f938_1f3fe_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f938_1f3fe_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f938_1f3fe_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f938_1f3fe_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f938_1f3ff_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f938_1f3ff_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f938_1f3ff_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f938_1f3ff_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f938_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f938_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f938_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f938_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f939 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f939", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f939_1f3fb_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f939_1f3fb_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f939_1f3fb_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f939_1f3fb_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f939_1f3fc_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f939_1f3fc_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f939_1f3fc_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f939_1f3fc_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f939_1f3fd_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f939_1f3fd_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f939_1f3fd_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f939_1f3fd_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f939_1f3fe_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f939_1f3fe_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f939_1f3fe_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f939_1f3fe_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f939_1f3ff_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f939_1f3ff_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f939_1f3ff_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f939_1f3ff_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f939_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f939_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f939_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f939_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93a {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93a", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93c {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93c", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93c_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93c_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93c_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93c_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93d {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93d", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93d_1f3fb_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93d_1f3fb_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93d_1f3fb_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93d_1f3fb_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93d_1f3fc_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93d_1f3fc_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93d_1f3fc_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93d_1f3fc_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93d_1f3fd_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93d_1f3fd_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93d_1f3fd_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93d_1f3fd_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93d_1f3fe_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93d_1f3fe_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93d_1f3fe_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93d_1f3fe_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93d_1f3ff_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93d_1f3ff_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93d_1f3ff_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93d_1f3ff_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93d_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93d_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93d_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93d_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93e {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93e", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93e_1f3fb_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93e_1f3fb_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93e_1f3fb_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93e_1f3fb_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93e_1f3fc_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93e_1f3fc_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93e_1f3fc_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93e_1f3fc_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93e_1f3fd_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93e_1f3fd_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93e_1f3fd_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93e_1f3fd_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93e_1f3fe_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93e_1f3fe_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93e_1f3fe_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93e_1f3fe_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93e_1f3ff_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93e_1f3ff_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93e_1f3ff_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93e_1f3ff_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93e_200d_2640_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93e_200d_2640_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f93e_200d_2642_fe0f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f93e_200d_2642_fe0f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f940 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f940", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f941 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f941", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f942 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f942", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f943 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f943", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f944 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f944", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f945 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f945", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f947 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f947", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f948 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f948", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f949 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f949", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f94a {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f94a", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f94b {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f94b", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f94c {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f94c", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f950 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f950", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f951 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f951", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f952 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f952", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f953 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f953", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f954 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f954", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f955 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f955", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f956 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f956", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f957 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f957", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f958 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f958", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f959 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f959", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f95a {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f95a", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f95b {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f95b", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f95c {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f95c", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f95d {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f95d", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f95e {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f95e", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f95f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f95f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f960 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f960", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f961 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f961", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f962 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f962", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f963 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f963", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f964 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f964", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f965 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f965", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f966 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f966", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f967 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f967", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f968 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f968", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f969 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f969", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f96a {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f96a", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f96b {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f96b", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f980 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f980", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f981 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f981", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f982 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f982", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f983 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f983", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f984 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f984", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f985 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f985", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f986 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f986", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f987 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f987", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f988 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f988", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f989 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f989", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f98a {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f98a", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f98b {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f98b", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f98c {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f98c", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f98d {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f98d", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f98e {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f98e", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f98f {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f98f", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f990 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f990", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f991 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f991", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f992 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f992", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f993 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f993", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f994 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f994", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f995 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f995", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f996 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f996", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f997 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f997", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f9c0 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f9c0", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f9d0 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f9d0", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f9d1 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f9d1", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f9d2 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f9d2", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f9d3 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f9d3", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _1f9d4 {
            get {
                object obj = EmojiResource.ResourceManager.GetObject("_1f9d4", EmojiResource.resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
