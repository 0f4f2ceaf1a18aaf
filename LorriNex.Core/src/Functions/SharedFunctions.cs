using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using Avalonia.Controls;
using LorriNex.Core.Enums;
using LorriNex.Core.Models;
using LorriNex.Core.Models.Configs;
using static System.Runtime.InteropServices.RuntimeInformation;

namespace LorriNex.Core.Functions
{
    /// <summary>
    /// Class responsible for general functions used throughout the project.
    /// </summary>
    public static class SharedFunctions
    {
        /// <summary>
        /// Upon a view showing for the first time, set the selected language.
        /// </summary>
        /// <param name="window">Main window currently being shown.</param>
        public static void InitializeComponent(this Window window)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Bootstrapper.Resolve<LorriNexConfig>()
                    .SettingsInformation.Language);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Same as InitializeComponent, for user controls. It sets the UI culture of the current
        /// thread only, and a missing config or unknown language name leaves the culture unchanged.
        /// </summary>
        public static void InitializeControl(this UserControl control)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Bootstrapper.Resolve<LorriNexConfig>()
                    .SettingsInformation.Language);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// macOS is tested first. Every platform that is neither macOS nor Windows is reported as
        /// Linux.
        /// </summary>
        public static CommonEnums.PlatformType GetPlatformType()
        {
            // Get Platform type as enum member
            return IsOSPlatform(OSPlatform.OSX)
                ? CommonEnums.PlatformType.Mac
                : IsOSPlatform(OSPlatform.Windows)
                    ? CommonEnums.PlatformType.Windows
                    : CommonEnums.PlatformType.Linux;
        }
    }
}
