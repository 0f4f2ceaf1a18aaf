using System.Collections.Generic;
using Newtonsoft.Json;
using LorriNex.Core.APIModels;
using LorriNex.Core.Enums;
using LorriNex.Core.Interfaces;
using LorriNex.Core.Models.Information;

namespace LorriNex.Core.Models.Configs
{
    /// <summary>
    /// The configuration file for the signing process for quicker processes
    /// </summary>
    public class BulkSignerConfig : IConfigFile
    {
        /// <summary>
        /// Pkcs11 Libraries from the users system
        /// </summary>
        public Dictionary<string, string> Locations { get; set; }
        /// <summary>
        /// Whether to certify the signed documents
        /// </summary>
        public bool CertifyDocuments { get; set; }
        /// <summary>
        /// The type of Signing to use
        /// </summary>
        public SigningType SigningType { get; set; }
        /// <summary>
        /// A list of saved signing configurations
        /// </summary>
        public List<SigningDictionary> SettingsList { get; set; }
        /// <summary>
        /// The name of the file, used to preserve hidden state
        /// </summary>
        [JsonIgnore]
        public string FileName => ".bulksigner";
        /// <summary>
        /// Default file contents
        /// </summary>
        [JsonIgnore]
        public IConfigFile DefaultData => new BulkSignerConfig()
        {
            Locations = new Dictionary<string, string>(),
            CertifyDocuments = false,
            SigningType = SigningType.Other,
            SettingsList = new List<SigningDictionary>()
        };
    }
}
