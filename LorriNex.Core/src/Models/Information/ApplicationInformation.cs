using System;
using System.Text;
using Newtonsoft.Json;
using LorriNex.Core.APIModels;
using LorriNex.Core.Enums;

namespace LorriNex.Core.Models.Information
{
    /// <summary>
    /// Information on an application known to the installation
    /// </summary>
    public class ApplicationInformation
    {
        /// <summary>
        /// The name of the assembly
        /// </summary>
        public string AssemblyName { get; set; }
        /// <summary>
        /// The location of the executable
        /// </summary>
        public string Location { get; set; }
        /// <summary>
        /// The delimited name of the assembly
        /// </summary>
        public string DelimitedName { get; set; }
        /// <summary>
        /// The un-delimited name of the assembly
        /// </summary>
        public string[] Name { get; set; }
        /// <summary>
        /// The full name of the assembly
        /// </summary>
        [JsonIgnore]
        public string FullName
        {
            // Not serialized and rebuilt on each read. Name must be set, because foreach over a
            // null array throws.
            get
            {
                StringBuilder builder = new StringBuilder();
                foreach (var s in Name)
                {
                    builder.Append(s + " ");
                }

                // Trim removes the space left after the last part, e.g. "Bulk", "Signer" give
                // "Bulk Signer".
                return builder.ToString().Trim();
            }
        }
        /// <summary>
        /// The version of the assembly
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// The version of the assemnbly if an update is available
        /// </summary>
        public string UpdateVersion { get; set; }
        /// <summary>
        /// Whether the assembly can be launched
        /// </summary>
        public bool CanLaunch { get; set; }
        /// <summary>
        /// Whether the application is installed or not
        /// </summary>
        public bool IsInstalled { get; set; }
        /// <summary>
        /// The location of the application icon
        /// </summary>
        public string IconLocation { get; set; }
        /// <summary>
        /// The location of the disabled application icon
        /// </summary>
        public string IconLocationDisabled { get; set; }

        /// <summary>
        /// Lets a serializer create instances when reading the saved configuration.
        /// </summary>
        public ApplicationInformation()
        {
        }
        public ApplicationInformation(UpdateResponse response, string iconLocation, string iconLocationDisabled, string sfUrl)
        {
            this.Version = response.Version;
            // An entry built from an update response always starts neither installed nor
            // launchable.
            this.CanLaunch = false;
            this.IsInstalled = false;
            this.DelimitedName = response.AppName;
            // AppName is ';'-delimited, e.g. "Bulk;Signer" splits into two parts that FullName
            // joins with a space.
            this.Name = DelimitedName.Split(';');
            // sfUrl needs a trailing slash, e.g. "srv/" with UpdateUrl "app.zip" gives
            // "srv/CDN/app.zip".
            this.Location = sfUrl + "CDN/" + response.UpdateUrl;
            this.IconLocation = iconLocation;
            this.IconLocationDisabled = iconLocationDisabled;
        }

        /// <summary>
        /// A shallow copy of this entry.
        /// </summary>
        public ApplicationInformation Copy() => (ApplicationInformation) MemberwiseClone();
    }
}
