using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using LorriNex.Core.APIModels;
using LorriNex.Core.Enums;
using LorriNex.Core.Functions;

namespace LorriNex.Core.Models.Information
{
    /// <summary>
    /// Useful information on the operating system environment
    /// </summary>
    public class SystemInformation
    {
        /// <summary>
        /// System Platform Type - Windows, Linux or Mac
        /// </summary>
        public CommonEnums.PlatformType SystemPlatform { get; } = SharedFunctions.GetPlatformType();

        /// <summary>
        /// Description of the operating system
        /// </summary>
        public string OsBuildDescription { get; } = RuntimeInformation.OSDescription;
        /// <summary>
        /// Version of the operating system
        /// </summary>
        public string OsBuildVersion { get; } = Environment.OSVersion.Version.ToString();
    }
}
