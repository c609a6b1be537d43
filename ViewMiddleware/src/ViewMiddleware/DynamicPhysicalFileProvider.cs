using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;
using System;

namespace ViewMiddleware
{
    /// <summary>
    ///  动态物理文件  主要为了添加一些插件文件的映射使用
    /// </summary>
    public class DynamicPhysicalFileProvider : IFileProvider, IDisposable
    {
        /// <summary>
        /// 物理文件
        /// </summary>
        private PhysicalFileProvider physicalFileProvider;

        /// <summary>
        ///     Locate a file at the given path by directly mapping path segments to physical directories.
        /// </summary>
        /// <param name="subpath">A path under the root directory</param>
        /// <returns>The file information. Caller must check Exists property.</returns>
        public IFileInfo GetFileInfo(string subpath)
        {
            // Each call goes through the current provider, so a ChangePhysicalPath takes effect on
            // the next request.
            return physicalFileProvider.GetFileInfo(subpath);
        }


        /// <summary>
        ///     Enumerate a directory at the given path, if any.
        /// </summary>
        /// <param name="subpath">A path under the root directory</param>
        /// <returns>Returns the contents of the directory</returns>
        public IDirectoryContents GetDirectoryContents(string subpath)
        {
            return physicalFileProvider.GetDirectoryContents(subpath);
        }

        /// <summary>
        ///     Creates a <see cref="T:Microsoft.Extensions.Primitives.IChangeToken"></see> for the specified <paramref name="filter" />.
        /// </summary>
        /// <param name="filter">
        ///     Filter string used to determine what files or folders to monitor. Example: **/*.cs,
        ///     *.*, subFolder/**/*.cshtml.
        /// </param>
        /// <returns>
        ///     An <see cref="T:Microsoft.Extensions.Primitives.IChangeToken"></see> that is notified when a file matching <paramref name="filter" /> is added, modified
        ///     or deleted.
        /// </returns>
        public IChangeToken Watch(string filter)
        {
            // Change tokens come from the provider current at call time and are not moved over
            // when the root changes.
            return physicalFileProvider.Watch(filter);
        }

        /// <summary>
        /// Disposes only the current provider.
        /// </summary>
        public void Dispose()
        {
            physicalFileProvider.Dispose();
        }


        /// <summary>
        /// Starts at the given root; Config uses the application base directory until a plugin
        /// changes it.
        /// </summary>
        public DynamicPhysicalFileProvider(string root)
        {
            physicalFileProvider = new PhysicalFileProvider(root);
        }

        /// <summary>
        /// 更换物理目录
        /// </summary>
        /// <param name="root"></param>
        public void ChangePhysicalPath(string root)
        {
            // The previous provider is replaced without being disposed. A request already holding
            // file info from it still uses the old root.
            physicalFileProvider =  new PhysicalFileProvider(root);
        }

    }
}
