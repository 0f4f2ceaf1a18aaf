using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace LorriNex.Tests
{
    /// <summary>
    /// Starts a fresh LorriNex server stand-in with the sample data (or the given data file) on a free
    /// loopback port (or the given one) and points the saved config at it.
    /// </summary>
    public static class ServerSupport
    {
        public static string StartServer() => StartServer(0);

        public static string StartServer(int port, string dataFile = "sample-data.json")
        {
            var app = LorriNexServer.Program.Build(new[] { "--urls", $"http://127.0.0.1:{port}", Path.Combine(AppContext.BaseDirectory, dataFile) });
            Task.Run(() => app.StartAsync()).Wait();
            var url = $"http://127.0.0.1:{new Uri(app.Urls.First()).Port}/";
            TestSupport.UpdateConfig(config => config.SettingsInformation.ServerUrl = url);
            return url;
        }
    }
}
