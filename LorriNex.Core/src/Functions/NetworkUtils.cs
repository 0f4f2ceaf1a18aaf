using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using LorriNex.Core.Models;
using LorriNex.Core.Models.Configs;

namespace LorriNex.Core.Functions
{
    /// <summary>
    ///  Responsible for network-based functions within the toolset.
    /// </summary>
    public static class NetworkUtils
    {
        /// <summary>
        /// Rudimentary internet connection check, e.g. used to determine server address validity before entry in settings.
        /// </summary>
        /// <returns>True if the system can connect to the internet.</returns>
        public static bool CheckForInternetConnection() => CheckForInternetConnection(
            Bootstrapper.Resolve<LorriNexConfig>().SettingsInformation.ServerUrl);

        /// <summary>
        /// Pings a supplied server URL to check its status.
        /// </summary>
        /// <param name="server">Server target.</param>
        /// <returns>True if the server is reachable.</returns>
        public static bool PingAddress(this string server) => CheckForInternetConnection(server);

        /// <summary>
        /// Pings a supplied server URL to check its status.
        /// </summary>
        /// <param name="server">Server target.</param>
        /// <returns>True if the server is reachable.</returns>
        public static bool CheckForInternetConnection(string server)
        {
            // Any failure counts as unreachable, including timeouts, DNS errors and error status
            // codes that GetResponse raises as exceptions.
            try
            {
                var request = (HttpWebRequest) WebRequest.Create(server);
                // Ten seconds, in milliseconds. The call blocks the calling thread for up to that
                // long.
                request.Timeout = 10000;
                request.AllowAutoRedirect = false; // find out if this site is up and don't follow a redirector
                // HEAD asks only for headers, so no response body is downloaded.
                request.Method = "HEAD";
                using var response = request.GetResponse();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks to see if the supplied URL follows the correct URI format.
        /// </summary>
        /// <param name="uri">URI to check.</param>
        /// <returns>True if the URI is well-formed.</returns>
        public static bool IsValidUri(this string uri)
        {
            Uri uriResult = null;
            var isAbsoluteUri = Uri.IsWellFormedUriString(uri, UriKind.Absolute) || Uri.TryCreate(uri, UriKind.Absolute, out uriResult);
            return isAbsoluteUri || uriResult?.Scheme == Uri.UriSchemeHttp || uriResult?.Scheme == Uri.UriSchemeHttps;
        }
        
        /// <summary>
        /// Checks to see if the supplied URL is an http or https URI.
        /// </summary>
        /// <param name="uri">URI to check.</param>
        /// <returns>True if the URI uses a web scheme.</returns>
        public static bool IsWebUri(this string uri)
        {
            Uri.TryCreate(uri, UriKind.Absolute, out var uriResult);
            // Only absolute http or https URIs pass. A failed parse leaves uriResult null, so both
            // comparisons are false.
            return uriResult?.Scheme == Uri.UriSchemeHttp || uriResult?.Scheme == Uri.UriSchemeHttps;
        }
        /// <summary>
        /// Opens the provided URI (if valid).
        /// </summary>
        /// <param name="uri">URI to open.</param>
        /// <returns>True if the web URI is valid and the operation succeeded.</returns>
        public static bool OpenUri(string uri)
        {
            if (!IsValidUri(uri))
                return false;

            // Shell execute is needed to hand a URI to the system's default handler, and .NET Core
            // defaults it to false.
            Process.Start(new ProcessStartInfo
            {
                FileName = uri,
                UseShellExecute = true
            });

            return true;
        }

        /// <summary>
        /// Downloads a file from a URL, saves it to the LorriNex local data store and provides the path of the file.
        /// </summary>
        /// <param name="url">The web URL of the file.</param>
        /// <param name="extension">An optional file extension.</param>
        /// <param name="name">The new filename.</param>
        /// <param name="fileDir">Optional: the new download directory - defaults to tools data dir/new random 16 char name.</param>
        /// <returns>Path of the downloaded file.</returns>
        public static async Task<string> DownloadFile(string url, string extension = null,
            string name = null, string fileDir = null)
        {
            try
            {
                if (!IsValidUri(url)) return null;

                // Without a directory, each download goes into a new random 16-character folder
                // under the data directory.
                fileDir ??= CommonVars.DataDir + CryptoUtils.RandomString(16);
                var filename = $"{fileDir}/{name ?? CryptoUtils.RandomString(16)}";

                // The extension is given without a dot, e.g. name "report" and extension "pdf"
                // give report.pdf.
                if (extension != null)
                    filename += $".{extension}";

                if (!File.Exists(fileDir))
                    Directory.CreateDirectory(fileDir);

                using var webClient = new WebClient();

                await webClient.DownloadFileTaskAsync(url, filename);

                return filename;
            }
            catch (Exception)
            {
                // Callers get null both for an invalid URL and for any download or file error.
                return null;
            }
        }
    }
}
