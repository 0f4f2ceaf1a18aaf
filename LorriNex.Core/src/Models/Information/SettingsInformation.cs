using Newtonsoft.Json;

namespace LorriNex.Core.Models.Information
{
    /// <summary>
    /// Application Settings
    /// </summary>
    public class SettingsInformation
    {
        /// <summary>
        /// The base server URL
        /// </summary>
        public string ServerUrl { get; set; }
        /// <summary>
        /// The language code of the interface
        /// </summary>
        public string Language { get; set; }
        /// <summary>
        /// Whether the User should be kept logged in
        /// </summary>
        public bool KeepLoggedIn { get; set; }
        /// <summary>
        /// Whether an update is available
        /// </summary>
        public bool UpdateAvailable { get; set; }
        /// <summary>
        /// Display notifications
        /// </summary>
        public bool Notify { get; set; }
        /// <summary>
        /// Start on OS start
        /// </summary>
        public bool AutoStart { get; set; }
    }
}
