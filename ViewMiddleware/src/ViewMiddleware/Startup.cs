/*
 * Configures the web host. ConfigureServices loads referenced assemblies, adds MVC, and returns a
 * service provider built from an object container that the class keeps for later lookups.
 * Configure builds the pipeline in this order: developer exception page, a started callback that
 * writes a default browser setting to shared memory, four file-server mappings, the
 * registered-folder middleware, MVC, WebSockets and the "/ws" handler. Each request passes through
 * these stages in order, so earlier mappings win for overlapping paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Calabash.Infrastructure;
using Calabash.Common;
using ViewMiddleware;
using System.Net.WebSockets;
using ViewMiddleware.WebSocketHandler;
using Microsoft.AspNetCore.StaticFiles;
using System.IO;
using ViewMiddleware.ShareMemory;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;

namespace ViewMiddleware
{
    public class Startup
    {
        private IObjectContainer objectContainer;
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }
        public IServiceProvider ConfigureServices(IServiceCollection services)
        {
            Assembly.GetEntryAssembly().GetReferencedAssemblies().ToList().ForEach(p => {
                Assembly.Load(p.Name);
            });
            // System.Text.Json skips public fields by default. IncludeFields makes field-only
            // types such as Plugin serialize with their values.
            services.AddMvc(o => o.EnableEndpointRouting = false).AddControllersAsServices().AddJsonOptions(o => o.JsonSerializerOptions.IncludeFields = true);
            var objectContainer = CalabashHelper.GetObjectContainer(services);
            this.objectContainer = objectContainer;
            // The returned provider replaces the default one, so resolution goes through the
            // stored object container.
            return CalabashHelper.GetServiceProvider(objectContainer);
        }

        public void Configure(IApplicationBuilder app, IHostingEnvironment env, IApplicationLifetime applicationLifetime)
        {
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            applicationLifetime.ApplicationStarted.Register(() => {
                var addrList = app.ServerFeatures.Get<IServerAddressesFeature>().Addresses.ToList();
                if (addrList.Count > 0)
                {
                    
                    var sm = this.objectContainer.Get<IBroswerShareMemoryService>();
                    var setting = new BroswerSetting() {
                        Flag = Config.HEAD_FLAG,
                        Width = 1920,
                        Height = 1080,
                        FPS = 30,
                        Urls = new List<string>() { $"{addrList[0]}/Plugin/Layer1", $"{addrList[0]}/Plugin/Layer2", $"{addrList[0]}/Plugin/Layer3" },
                    };
                    // Only the first bound address is used. If none is bound, nothing is written
                    // and CurrentSetting stays null.
                    sm.Write(setting.Serialize());
                    Config.CurrentSetting = setting;
                }
            });
            // The parameterless overload serves the web root with default documents enabled.
            app.UseFileServer();
            // Layer URLs written above point into this mapping. A request for a layer folder is
            // answered with its default document if one exists.
            app.UseFileServer(new FileServerOptions() {
                EnableDefaultFiles = true,
                EnableDirectoryBrowsing = false,
                FileProvider = new PhysicalFileProvider(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"Plugin")),
                RequestPath = "/Plugin",
            });
            // SpecialFolderOption.Create creates the application-data folder if it is missing. The
            // subfolders below it are created just after.
            var defSkinPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "Calabash","EmojiGame","Images");
            if (!Directory.Exists(defSkinPath))
            {
                Directory.CreateDirectory(defSkinPath);
            }
            // Both "/Plugin" mappings are tried in order, and a miss in the first falls through to
            // this one.
            app.UseFileServer(new FileServerOptions() {
                EnableDefaultFiles = true,
                EnableDirectoryBrowsing = false,
                FileProvider = new PhysicalFileProvider(defSkinPath),
                RequestPath = "/Plugin/EmojiGame/Images"
            });
            // Files under "/movie" resolve against whatever folder the shared dynamic provider
            // points at when the request arrives, and unknown extensions are still served as
            // octet-stream.
            app.UseFileServer(new FileServerOptions() {
                EnableDefaultFiles = false,
                EnableDirectoryBrowsing = false,
                FileProvider = Config.DynamicPhysicalFileProvider,
                StaticFileOptions = {
                    ServeUnknownFileTypes = true,
                    DefaultContentType = "application/octet-stream"
                },
                 RequestPath = "/movie"
            });
            // Registered folders are reached here only when no earlier file mapping answered the
            // request.
            app.UseMiddleware<CalabashStaticFileMiddleware>();
            app.UseMvc();
            // WebSockets sits after MVC, so a "/ws" request gets here only when MVC finds no
            // matching route.
            app.UseWebSockets(new WebSocketOptions()
            {
                KeepAliveInterval = TimeSpan.FromSeconds(15),
                ReceiveBufferSize = Config.WEBSOCKET_BUFFER_SIZE,
            });
            

            app.Use(WebSocketHandler);
        }

        public async Task WebSocketHandler(HttpContext context, Func<Task> next)
        {
            // PathString comparison ignores case, so "/WS" also matches, but "/ws/x" does not.
            if (context.Request.Path == "/ws")
            {
                if (context.WebSockets.IsWebSocketRequest)
                {
                    WebSocket socket = await context.WebSockets.AcceptWebSocketAsync();
                    await objectContainer.Get<WebSocketHandlerService>().Echo(context, socket);
                }
                else
                {
                    // A plain HTTP request to "/ws" gets status 400 and is not passed on to next.
                    context.Response.StatusCode = 400;
                }
            }
            else
            {
                await next();
            }
        }
    }
}
