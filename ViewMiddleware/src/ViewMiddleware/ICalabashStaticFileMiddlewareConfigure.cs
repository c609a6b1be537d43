using System;

namespace ViewMiddleware
{
    interface ICalabashStaticFileMiddlewareConfigure
    {
        string RootSection { get; }

        CalabashStaticFileInvoker GetInvoker(string requestPath, Func<string, string, CalabashStaticFileInvoker> creater);
    }
}
