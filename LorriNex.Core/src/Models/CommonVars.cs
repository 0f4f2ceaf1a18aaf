using System;

namespace LorriNex.Core.Models
{
    /// <summary>
    /// Common variables used throughout the application
    /// </summary>
    public class CommonVars
    {
        /// <summary>
        /// Configuration directory
        /// </summary>
        public static string ConfigDir => Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/.SFConfig/";
        /// <summary>
        /// Data directory
        /// </summary>
        public static string DataDir => ConfigDir + "data/";
    }
}
