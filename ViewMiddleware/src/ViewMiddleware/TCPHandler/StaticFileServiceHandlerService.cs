/*
 * Answers three TCP requests about serving static files. ChangeMoviePathReq points the shared
 * dynamic file provider at a new folder, creating the folder if needed, and always replies with
 * path "/movie", setting succes only when the change went through. RegistStaticFileServiceReq
 * creates the folder if needed, registers it, and reports success when a non-blank URL comes back.
 * UnRegistStaticFileServiceReq unregisters the path and always reports success.
 */
using System;
using Calabash.Common;
using Calabash.Transport.Interface;
using ViewMiddleware.DTO;
using ViewMiddleware.Domain;
using ViewMiddleware.Repository;
using System.IO;
using ViewMiddleware;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.FileProviders.Physical;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;

namespace ViewMiddleware.TCPHandler
{
    [Inject]
    class StaticFileServiceHandlerService :
         IEventHandler<RequestMessageEvent<ChangeMoviePathReq>>
        , IEventHandler<RequestMessageEvent<RegistStaticFileServiceReq>>
        , IEventHandler<RequestMessageEvent<UnRegistStaticFileServiceReq>>
    {
        private IStaticFileRegisterSvice staticFileRegisterSvice;

        public StaticFileServiceHandlerService(IStaticFileRegisterSvice staticFileRegisterSvice)
        {
            this.staticFileRegisterSvice = staticFileRegisterSvice;
        }

        void IEventHandler<RequestMessageEvent<ChangeMoviePathReq>>.Handler(RequestMessageEvent<ChangeMoviePathReq> args)
        {
            // Without a configured dynamic provider, the reply leaves succes at its default.
            if (Config.DynamicPhysicalFileProvider != null)
            {
                try
                {
                    if (!Directory.Exists(args.Message.physicalPath))
                    {
                        Directory.CreateDirectory(args.Message.physicalPath);
                    }

                    Config.DynamicPhysicalFileProvider.ChangePhysicalPath(args.Message.physicalPath);
                }
                catch (Exception)
                {
                    // Failing to create the folder or to switch the provider sends this reply
                    // without succes and returns before the success reply.
                    args.Client.Send(new ChangeMoviePathResp { path = "/movie" });

                    return;
                }


                args.Client.Send(new ChangeMoviePathResp { path = "/movie", succes = true }); ;
            }
            else
            {
                args.Client.Send(new ChangeMoviePathResp { path = "/movie" });
            }
        }

        void IEventHandler<RequestMessageEvent<RegistStaticFileServiceReq>>.Handler(RequestMessageEvent<RegistStaticFileServiceReq> args)
        {
            var physicalPath = args.Message.physicalPath;

            // If creating the folder throws, the handler exits without sending any reply.
            if (!Directory.Exists(physicalPath))
            {
                Directory.CreateDirectory(physicalPath);
            }

            var url = staticFileRegisterSvice.Register(physicalPath);

            // A null or whitespace URL from Register counts as failure; the physical path is
            // echoed back either way.
            args.Client.Send(new RegistStaticFileServiceResp { succes = !string.IsNullOrWhiteSpace(url), requestUrl = url, physicalPath = physicalPath });
        }

        void IEventHandler<RequestMessageEvent<UnRegistStaticFileServiceReq>>.Handler(RequestMessageEvent<UnRegistStaticFileServiceReq> args)
        {
            var physicalPath = args.Message.physicalPath;

            staticFileRegisterSvice.UnRegister(physicalPath);

            args.Client.Send(new UnRegistStaticFileServiceResp { succes = true, physicalPath = physicalPath });
        }
    }
}
