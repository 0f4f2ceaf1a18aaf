using System;
using System.IO;
using System.Linq;

namespace LorriNex.Tests
{
    /// <summary>
    /// Starts a fresh LorriNex server stand-in with the sample data on a free loopback port and points the
    /// saved config at it.
    /// </summary>
    public static class ServerSupport
    {
        public static string StartServer()
        {
            var app = LorriNexServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0", Path.Combine(AppContext.BaseDirectory, "sample-data.json") });
            app.StartAsync().Wait();
            var url = $"http://127.0.0.1:{new Uri(app.Urls.First()).Port}/";
            TestSupport.UpdateConfig(config => config.SettingsInformation.ServerUrl = url);
            return url;
        }
    }
}
