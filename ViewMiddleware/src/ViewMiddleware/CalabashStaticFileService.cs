/*
 * Maps registered physical folders to random URL segments under a random root segment fixed per
 * instance, and hands out cached static-file invokers for them. Register assigns a segment to a
 * folder path and returns its URL prefix. GetInvoker, called by the middleware for each matching
 * request, looks that segment up in reverse and creates the invoker on first use. UnRegister drops
 * the mapping and disposes the cached invoker.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Calabash.Common;
using ViewMiddleware;

namespace ViewMiddleware
{
    [Inject]
    class CalabashStaticFileService : ICalabashStaticFileMiddlewareConfigure, IStaticFileRegisterSvice
    {
        readonly string rootSection;

        IDictionary<string, string> path_requestSection_map = new Dictionary<string, string>();

        Dictionary<string, CalabashStaticFileInvoker> invokerMap = new Dictionary<string, CalabashStaticFileInvoker>();

        public CalabashStaticFileService()
        {
            // The "N" format gives 32 hex digits without hyphens, so the root is "/" plus 32 hex
            // characters and differs for each service instance.
            var gid = Guid.NewGuid().ToString("N");
            this.rootSection = String.Format("/{0}", gid);
        }

        string IStaticFileRegisterSvice.Register(string path)
        {
            if (!path_requestSection_map.ContainsKey(path))
            {
                lock (path_requestSection_map)
                {
                    if (!path_requestSection_map.ContainsKey(path))
                    {
                        // Registering the same path again returns the same segment, so repeated
                        // Register calls yield one stable URL prefix per folder.
                        path_requestSection_map.Add(path, Guid.NewGuid().ToString());
                    }
                }
            }
            return String.Format("{0}/{1}", rootSection, path_requestSection_map[path]);
        }

        string ICalabashStaticFileMiddlewareConfigure.RootSection
        {
            get
            {
                return rootSection;
            }
        }

        CalabashStaticFileInvoker ICalabashStaticFileMiddlewareConfigure.GetInvoker(string requestPath, Func<string, string, CalabashStaticFileInvoker> creater)
        {
            // Example: root "/r", request "/r/ab12/img/a.png" becomes "/ab12/img/a.png" and splits
            // into "ab12", "img" and "a.png". The first element is the section. A request of
            // exactly "/r" leaves nothing and returns null.
            var sectionArr = requestPath.Replace(rootSection, "").Split("/", StringSplitOptions.RemoveEmptyEntries);
            if (!sectionArr.Any())
            {
                return null;
            }
            var section = sectionArr.First().Replace("/", "");
            lock (path_requestSection_map)
            {
                // This lookup scans every entry by value. The rebuilt requestUrl becomes the
                // invoker's RequestPath prefix.
                var data = path_requestSection_map.Where(p => p.Value == section).Select(p => new { requestUrl = String.Format("{0}/{1}", rootSection, p.Value), physicalPath = p.Key }).FirstOrDefault();
                if (data == null)
                {
                    return null;
                }
                if (!invokerMap.ContainsKey(section))
                {
                    // The creater delegate runs only on the first request for a section; later
                    // requests reuse the cached invoker and its file provider.
                    invokerMap.Add(section, creater(data.requestUrl, data.physicalPath));
                }
            }
            return invokerMap[section];
        }


        void IStaticFileRegisterSvice.UnRegister(string path)
        {
            if (!path_requestSection_map.ContainsKey(path))
            {
                return;
            }
            lock (path_requestSection_map)
            {
                if (path_requestSection_map.ContainsKey(path))
                {
                    string section = path_requestSection_map[path];
                    path_requestSection_map.Remove(path);
                    CalabashStaticFileInvoker invoker = null;
                    if (invokerMap.ContainsKey(section))
                    {
                        invoker = invokerMap[section];
                    }
                    // After removal, a later request for the same segment finds no mapping and
                    // GetInvoker returns null.
                    invokerMap.Remove(section);
                    if (invoker != null)
                    {
                        invoker.Dispose();
                    }
                }
            }
        }
    }
}
