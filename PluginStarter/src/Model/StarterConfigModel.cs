namespace PluginStarter.Model
{
    /// <summary>
    /// One plugin entry; ExePath is already joined to its folder.
    /// </summary>
    public class StarterConfigModel
    {
        public string ExePath { get; set; }
        public string ExeMD5 { get; set; }
        public bool IsSelfStart { get; set; }
        public string PluginName { get; set; }
    }
}
