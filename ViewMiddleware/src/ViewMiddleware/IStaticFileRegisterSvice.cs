namespace ViewMiddleware
{
    /// <summary>
    /// Serves a physical folder under a generated request path until it is unregistered.
    /// </summary>
    interface IStaticFileRegisterSvice
    {
        /// <summary>
        /// The returned string is the request path the folder is then served under.
        /// </summary>
        string Register(string path);

        void UnRegister(string path);
    }
}
