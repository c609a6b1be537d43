namespace ViewMiddleware.ShareMemory
{
    /// <summary>
    /// Return value of the Win32 WaitForSingleObject call.
    /// </summary>
    enum WaitForSingleObjectResult : uint
    {
    }
}
