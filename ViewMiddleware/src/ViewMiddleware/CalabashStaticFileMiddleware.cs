/*
 * Routes requests whose path starts with the configured root segment to a per-folder static-file
 * invoker obtained from the configure service, and passes every other request down the pipeline.
 * The factory lambda lets the service build invokers lazily, each holding this middleware's next
 * delegate, so a file miss inside a registered folder still continues into the rest of the
 * pipeline.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Collections.Generic;
using ViewMiddleware;

namespace ViewMiddleware
{
    class CalabashStaticFileMiddleware
    {
        readonly RequestDelegate next;
        
        readonly IHostingEnvironment hostingEnv;

        readonly ILoggerFactory loggerFactory;

        readonly ICalabashStaticFileMiddlewareConfigure configure;

        readonly Dictionary<string, string> pathMap = new Dictionary<string, string>();

        public CalabashStaticFileMiddleware(RequestDelegate next, IHostingEnvironment hostingEnv, ILoggerFactory loggerFactory, ICalabashStaticFileMiddlewareConfigure configure)
        {
            this.next = next;
            this.hostingEnv = hostingEnv;
            this.loggerFactory = loggerFactory;
            this.configure = configure;
        }

        public Task Invoke(HttpContext context)
        {
            CalabashStaticFileInvoker invoker = null;
            if (context.Request.Path.StartsWithSegments(configure.RootSection))
            {
                invoker = configure.GetInvoker(context.Request.Path, (requestPath, physicalPath) => {
                    return new CalabashStaticFileInvoker(next, hostingEnv, loggerFactory, requestPath, physicalPath, false);
                });
                // A null invoker means the segment after the root is not registered, or nothing
                // follows the root, so the request falls through to next below.
                if (invoker != null)
                {
                    return invoker.Invoke(context);
                }
            }
            return next.Invoke(context);
        }
    }
}
