using System;
using System.Net.Http;
using Refit;
using LorriNex.Core.Interfaces;
using LorriNex.Core.Models.Configs;

namespace LorriNex.Core.Functions
{
    /// <summary>
    /// Builds the Refit clients of the LorriNex server and its CDN. JSON goes through Newtonsoft so
    /// the models' property names are the keys.
    /// </summary>
    public static class ApiHelper
    {
        private static RefitSettings Settings => new RefitSettings(new NewtonsoftJsonContentSerializer());

        public static ILorriNexApi GetLorriNexApi(TimeSpan? timeout = null)
        {
            var client = new HttpClient
            {
                BaseAddress = new Uri(Bootstrapper.Resolve<LorriNexConfig>().SettingsInformation.ServerUrl.TrimEnd('/')),
                Timeout = timeout ?? TimeSpan.FromSeconds(100)
            };
            return RestService.For<ILorriNexApi>(client, Settings);
        }

        public static ICdnApi GetCdnApi(string url) => RestService.For<ICdnApi>(url.TrimEnd('/'), Settings);
    }
}
