using Newtonsoft.Json;
using LorriNex.Core.Interfaces;

namespace LorriNex.Core.Models.Configs
{
    /// <summary>
    /// The configuration file for the Certificate Management tool
    /// </summary>
    public class CertManagerConfig : IConfigFile
    {
        /// <summary>
        /// Pkcs11 Libraries from the users system
        /// </summary>
        public string Pkcs11LibraryLocation { get; set; }
        /// <summary>
        /// The name of the file, used to preserve hidden state
        /// </summary>
        [JsonIgnore]
        public string FileName => ".certman";
        /// <summary>
        /// Default file contents
        /// </summary>
        [JsonIgnore]
        public IConfigFile DefaultData => new CertManagerConfig()
        {
            Pkcs11LibraryLocation = "",
        };
    }
}
