/*
 * Serves files from one physical folder under a request-path prefix by wrapping the stock ASP.NET
 * Core static-file middleware, with the directory-browser middleware optionally chained behind it.
 * The constructor builds a single PhysicalFileProvider and shares it between both wrapped
 * middlewares. Invoke hands each request to the static-file handler. On a miss, that handler falls
 * through to directory browsing when it is enabled, otherwise to the outer pipeline's next
 * delegate. Dispose releases the shared provider.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace ViewMiddleware
{
    class CalabashStaticFileInvoker :IDisposable
    {
        private readonly RequestDelegate next;

        private readonly IHostingEnvironment hostingEnv;

        private readonly ILoggerFactory loggerFactory;

        private readonly string requestPath;

        private readonly PhysicalFileProvider provider;

        /// <summary>
        /// 目錄導覽
        /// </summary>
        private DirectoryBrowserMiddleware directoryBrowser;

        /// <summary>
        /// 靜態檔案
        /// </summary>
        private StaticFileMiddleware staticFile;

        internal CalabashStaticFileInvoker(RequestDelegate next, IHostingEnvironment hostingEnv, ILoggerFactory loggerFactory, string requestPath, string path, bool userDirectoryBrowser=false)
        {
            this.next = next;
            this.hostingEnv = hostingEnv;
            this.loggerFactory = loggerFactory;
            this.requestPath = requestPath;
            provider = new PhysicalFileProvider(path);
            if (userDirectoryBrowser)
            {
                var dbOtions = new DirectoryBrowserOptions() {
                    FileProvider = provider,
                    RequestPath = requestPath
                };
                // The cast to IWebHostEnvironment requires the injected environment object to
                // implement that interface as well; otherwise it throws InvalidCastException.
                directoryBrowser = new DirectoryBrowserMiddleware(next, (IWebHostEnvironment)hostingEnv, Options.Create(dbOtions));
            }
            var sOptions = new StaticFileOptions() {
                FileProvider = provider,
                RequestPath = requestPath,
                ContentTypeProvider = new FileExtensionContentTypeProvider(),
                ServeUnknownFileTypes = true,
                DefaultContentType = "application/octet-stream",
            };
            // The static-file handler's fallthrough is chosen here: with browsing enabled a miss
            // goes to InvokeDirectoryBrowser, otherwise straight to next. For example, with
            // requestPath "/abc", "/abc/img.png" is served as a file, while a folder request such
            // as "/abc/" that matches no file is passed on to the listing or to next.
            this.staticFile = new StaticFileMiddleware(userDirectoryBrowser?InvokeDirectoryBrowser : next, (IWebHostEnvironment)hostingEnv, Options.Create(sOptions), loggerFactory);
        }

        private Task InvokeDirectoryBrowser(HttpContext context)
        {
            // directoryBrowser is assigned only when browsing was requested, and only that case
            // wires this method in as the fallthrough.
            return directoryBrowser.Invoke(context);
        }

        internal Task Invoke(HttpContext context)
        {
            return staticFile.Invoke(context);
        }

        public void Dispose()
        {
            this.provider.Dispose();
        }
    }
}
