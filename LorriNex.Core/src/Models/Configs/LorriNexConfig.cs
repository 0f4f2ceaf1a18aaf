using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using LorriNex.Core.Interfaces;
using LorriNex.Core.Models.Information;

namespace LorriNex.Core.Models.Configs
{
    /// <summary>
    /// The primary configuration file
    /// </summary>
    public class LorriNexConfig : IConfigFile
    {
        /// <summary>
        /// Settings Information
        /// </summary>
        public SettingsInformation SettingsInformation { get; set; }
        /// <summary>
        /// User information
        /// </summary>
        public UserInfo UserInfo { get; set; }
        /// <summary>
        /// Information of the installed applications
        /// </summary>
        public List<ApplicationInformation> KnownApplications { get; set; }
        /// <summary>
        /// Where the individual LorriNex components are installed
        /// </summary>
        public string InstallDirectory { get; set; }
        /// <summary>
        /// Where applications are downloaded to
        /// </summary>
        public string DownloadDirectory { get; set; }
        /// <summary>
        /// The unique identifier of the installation
        /// </summary>
        public Guid InstallId { get; set; }
        /// <summary>
        /// The name of the file, used to preserve hidden state
        /// </summary>
        [JsonIgnore]
        public string FileName => ".config";
        /// <summary>
        /// Default file contents
        /// </summary>
        [JsonIgnore]
        public IConfigFile DefaultData => new LorriNexConfig()
        {
            SettingsInformation = new SettingsInformation()
            {
                AutoStart = false,
                KeepLoggedIn = false,
                Language = "en",
                Notify = true,
                ServerUrl = "",
                UpdateAvailable = false
            },
            InstallId = Guid.NewGuid(),
            UserInfo = new UserInfo()
            {
                Email = "",
                Password = "",
                Token = "",
                TokenExpiry = DateTime.Now,
                KeepLoggedIn = false
            },
            DownloadDirectory = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(
                Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create),
                               "LorriNex Downloads")).FullName,
            InstallDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location),
            KnownApplications = new List<ApplicationInformation>()
        };
    }
}
