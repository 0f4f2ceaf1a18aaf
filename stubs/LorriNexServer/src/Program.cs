// Stand-in for the LorriNex server: the API that ILorriNexApi calls, the notification hub, the app list
// of ICdnApi and each app's installer file (from the folder CDN beside the data file), the document web
// page and an RFC 3161 time-stamp authority, all computed from the data file given at start and the
// requests, with the state kept in memory.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace LorriNexServer
{
    public static class Program
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>
        /// The server for the arguments (e.g. --urls) and the data file named by the last ".json" argument.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var dataFile = args.Last(arg => arg.EndsWith(".json"));
            var cdnFolder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dataFile)), "CDN");
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.AddSignalR();
            builder.Services.AddSingleton(services => LorriNexApi.Load(dataFile,
                services.GetRequiredService<IHubContext<NotificationHub>>()));
            builder.Services.AddSingleton<TimeStampAuthority>();
            var app = builder.Build();
            app.Services.GetRequiredService<LorriNexApi>();

            // The client joins a server URL ending in "/" with paths starting with one.
            app.Use((context, next) =>
            {
                context.Request.Path = new PathString(Regex.Replace(context.Request.Path.Value ?? "", "/{2,}", "/"));
                return next();
            });
            app.UseRouting();

            app.MapMethods("/", new[] { "HEAD", "GET" }, () => "LorriNex server stand-in");
            app.MapPost("/homeapi/{method}", async (string method, HttpContext context, LorriNexApi api) =>
            {
                var handler = typeof(LorriNexApi).GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (handler == null)
                    return Results.NotFound();
                var type = handler.GetParameters()[0].ParameterType;
                var request = JsonConvert.DeserializeObject(await new StreamReader(context.Request.Body).ReadToEndAsync(), type)
                              ?? Activator.CreateInstance(type);
                object response;
                lock (api)
                {
                    api.BaseUrl = $"{context.Request.Scheme}://{context.Request.Host}/";
                    response = handler.Invoke(api, new[] { request });
                }
                return Results.Content(JsonConvert.SerializeObject(response), "application/json");
            });
            app.MapHub<NotificationHub>("/homeapi/hub/notificationhub");
            app.MapPost("/CDN/Toolset/RequestAllApps", (LorriNexApi api) =>
                Results.Content(JsonConvert.SerializeObject(api.Apps), "application/json"));
            app.MapGet("/CDN/{file}", (string file) =>
            {
                var path = Path.Combine(cdnFolder, file);
                return File.Exists(path) ? Results.File(path, "application/octet-stream") : Results.NotFound();
            });
            app.MapGet("/easisign/home/index", (int userid, string user, int docid, LorriNexApi api) =>
            {
                string name;
                lock (api)
                    name = api.DocumentPage(userid, user, docid);
                return name == null ? Results.NotFound("Document not found")
                    : Results.Content($"<html><body><h1>{WebUtility.HtmlEncode(name)}</h1></body></html>", "text/html");
            });
            app.MapPost("/tsa", async (HttpContext context, TimeStampAuthority tsa) =>
            {
                var query = new MemoryStream();
                await context.Request.Body.CopyToAsync(query);
                return Results.Bytes(tsa.Respond(query.ToArray()), "application/timestamp-reply");
            });
            return app;
        }
    }
}
