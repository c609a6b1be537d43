namespace ViewMiddleware.PluginManager
{
    public interface IPluginResourceManager
    {
        /// <summary>
        /// Checks each JS layer against its remote package and refreshes the layers that changed.
        /// </summary>
        void SetUpJS();
    }
}
