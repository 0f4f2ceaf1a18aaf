using Newtonsoft.Json;

namespace LorriNex.Core.Interfaces
{
    /// <summary>
    /// Interface class of a config file for the library
    /// </summary>
    public interface IConfigFile
    {
        /// <summary>
        /// JsonIgnore keeps these members out of the serialized settings file.
        /// </summary>
        [JsonIgnore]
        string FileName { get; }

        [JsonIgnore]
        IConfigFile DefaultData { get; }
    }
}
