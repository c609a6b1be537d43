namespace DanmuPro.Resources {
    // The resource-manager part of EmojiResource that its two Designer pieces read (EmojiResource.resx).
    internal partial class EmojiResource {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Created on the first call and reused afterwards, so every EmojiResource lookup goes
        /// through one manager for the assembly.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DanmuPro.Resources.EmojiResource", typeof(EmojiResource).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
