/*
 * Maintains the list of known applications held in the resolved LorriNexConfig.
 * GetAllInstalledApps picks a lookup by platform: on Windows and Mac it keeps entries flagged
 * IsInstalled, and elsewhere it matches shell command names against each entry's AssemblyName.
 * GetApps asks the version API for a version string, fetches this platform's apps from the CDN,
 * caches their icons on disk, merges them into KnownApplications, sorts the list and saves it
 * through ConfigManager.UpdateConfig. RegisterInstall marks an existing entry as installed from a
 * loaded assembly and clears a pending update once the installed version has caught up. Both
 * writers change the shared config object in place before saving it.
 */
using Avalonia.Markup.Xaml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DynamicData;
using LorriNex.Core.APIModels;
using LorriNex.Core.Enums;
using LorriNex.Core.Models;
using LorriNex.Core.Models.Configs;
using LorriNex.Core.Models.Information;

namespace LorriNex.Core.Functions
{
    public static class AppListUtils
    {
        public static List<ApplicationInformation> GetAllInstalledApps()
        {
            // Any platform value other than Windows or Mac, including unknown ones, takes the
            // shell-based path.
            return SharedFunctions.GetPlatformType() switch
            {
                CommonEnums.PlatformType.Windows => GetInstalledAppsStandard(),
                CommonEnums.PlatformType.Mac => GetInstalledAppsStandard(),
                CommonEnums.PlatformType.Linux => GetInstalledAppsLinux(),
                _ => GetInstalledAppsLinux()
            };
        }

        private static List<ApplicationInformation> GetInstalledAppsStandard()
        {
            try
            {
                // A null KnownApplications gives an empty list, and any exception, such as a null
                // config from Resolve, is swallowed the same way, so callers never get null.
                return Bootstrapper.Resolve<LorriNexConfig>().KnownApplications?
                    .FindAll(information => information.IsInstalled) ??
                    new List<ApplicationInformation>();
            }
            catch (Exception)
            {
                return new List<ApplicationInformation>();
            }
        }

        private static List<ApplicationInformation> GetInstalledAppsLinux()
        {
            // The shell call sits outside the try, so an exception from it reaches the caller;
            // each line of output is treated as one command name.
            var commands = ShellHelper
                .Bash("compgen -c | grep SF").Split("\n");

            try
            {
                var applicationInformationList =
                    Bootstrapper.Resolve<LorriNexConfig>().KnownApplications ??
                    new List<ApplicationInformation>();

                // Only commands that equal some entry's AssemblyName survive, and each maps to the
                // first such entry, so a command printed twice yields that entry twice.
                return commands.Where(command =>
                        applicationInformationList.Any(information => information.AssemblyName == command))
                    .Select(command =>
                        applicationInformationList.Find(information => information.AssemblyName == command)).ToList();
            }
            catch (Exception)
            {
                return new List<ApplicationInformation>();
            }
        }

        public static async Task<List<ApplicationInformation>> GetApps()
        {
            var config = Bootstrapper.Resolve<LorriNexConfig>();
            // Stays empty when the version request fails, and that value is still passed to
            // RequestAllApps below.
            var sfVersion = "";
            try
            {
                var response = await ApiHelper.GetLorriNexApi().GetVersion(new GetVersionRequest
                {
                    TokenField = config.UserInfo.TokenField
                }, Assembly.GetEntryAssembly()?.GetName().Name ?? "",
                    Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "", config.InstallId);
                sfVersion = response.VersionNumberField;
            }
            catch
            {
                // ignored
            }

            try
            {
                // "CDN" is appended straight onto ServerUrl with no separator inserted, and the
                // update URLs below are built the same way.
                var cdnApi = ApiHelper.GetCdnApi(config.SettingsInformation.ServerUrl + "CDN");
                // Guarantees a list for the Remove, AddRange and Sort calls that follow.
                config.KnownApplications ??= new List<ApplicationInformation>();

                // Only apps whose PlatformType matches the running platform take part in the
                // merge.
                var allUpdates = (await cdnApi.RequestAllApps(sfVersion)).Where(response => response.PlatformType == SharedFunctions.GetPlatformType()).ToList();
                // Drops the not-installed entries that the response offers again, so they are
                // rebuilt from fresh data in the else branch below, while installed entries take
                // the copy branch and keep their local state.
                config.KnownApplications.Remove(allUpdates.Where(update => config.KnownApplications
                        .Any(information => information.DelimitedName == update.AppName && !information.IsInstalled))
                    .Select(update => config.KnownApplications
                    .Find(information => information.DelimitedName == update.AppName && !information.IsInstalled))
                    .ToList());

                // Redownload updated images
                var configAppsToAdd = new List<ApplicationInformation>();
                var configAppsToRemove = new List<ApplicationInformation>();

                foreach (var update in allUpdates)
                {
                    // Each app gets its own cache folder, named from AppName after
                    // ReplaceIllegalChars, and both icons are rewritten on every refresh whether
                    // or not the app is new.
                    var cacheFolder = $"{CommonVars.DataDir}imagecache/{StringExtensions.ReplaceIllegalChars(update.AppName, "-")}/";
                    Directory.CreateDirectory(cacheFolder);
                    var iconLocation = $"{cacheFolder}icon.png";
                    var iconDisabledLocation = $"{cacheFolder}iconDisabled.png";

                    // A malformed base64 icon throws here, and the outer catch then abandons the
                    // rest of the merge without saving.
                    await SaveImage(iconLocation, update.IconB64);
                    await SaveImage(iconDisabledLocation, update.IconDisabledB64);

                    if (config.KnownApplications.Any(information => information.DelimitedName == update.AppName))
                    {
                        var currentApp = config.KnownApplications.Find(information =>
                            information.DelimitedName == update.AppName);
                        if (currentApp == null)
                            continue;
                        // The installed entry is replaced by a copy that differs only in
                        // UpdateVersion, and the original is queued for removal.
                        var copyResult = currentApp.Copy();
                        configAppsToRemove.Add(currentApp);
                        if (copyResult == null)
                            continue;
                        // Packs the offered version and full download URL as "version;url"; for
                        // example, version 2.1 with UpdateUrl app.zip gives
                        // "2.1;<ServerUrl>CDN/app.zip". RegisterInstall later reads the part
                        // before the semicolon.
                        copyResult.UpdateVersion = $"{update.Version};{config.SettingsInformation.ServerUrl}CDN/{update.UpdateUrl}";
                        configAppsToAdd.Add(copyResult);
                    }
                    else
                    {
                        var toAdd = new ApplicationInformation(update, iconLocation, iconDisabledLocation, config.SettingsInformation.ServerUrl);
                        toAdd.UpdateVersion ??= "";
                        // The entry named "LorriNex;Home" is marked installed as soon as it is
                        // created.
                        if (toAdd.DelimitedName == "LorriNex;Home")
                            toAdd.IsInstalled = true;
                        configAppsToAdd.Add(toAdd);
                    }
                }

                config.KnownApplications.Remove(configAppsToRemove);
                config.KnownApplications.AddRange(configAppsToAdd);
                // Not-installed entries sort before installed ones, and each group is ordered by
                // ordinal FullName; for example, installed B with uninstalled C and A gives A, C,
                // B.
                config.KnownApplications.Sort((first, second) => first.IsInstalled == second.IsInstalled
                    ? string.CompareOrdinal(first.FullName, second.FullName)
                    : first.IsInstalled ? 1 : -1);
                await ConfigManager.UpdateConfig(config);
            }
            catch (Exception)
            {
                // ignored
            }

            // The in-memory list is returned even if the refresh failed partway, and in that case
            // any changes already made are left unsaved.
            return config.KnownApplications ?? new List<ApplicationInformation>();
        }

        private static async Task SaveImage(string filename, string imageB64)
        {
            // Throws on invalid base64, and an existing file at the path is overwritten.
            var bytes = Convert.FromBase64String(imageB64);
            await File.WriteAllBytesAsync(filename, bytes);
        }

        /// <summary>
        /// Does nothing for a null assembly or when no entry has this delimitedName, so an unknown
        /// app is never added here.
        /// </summary>
        public static async Task RegisterInstall(Assembly assembly, string delimitedName, bool canLaunch)
        {
                if (assembly == null) return;
                var version = assembly.GetName().Version?.ToString();
                var config = Bootstrapper.Resolve<LorriNexConfig>();
                var versionComparer = new LorriNexVersionComparer();

                config.KnownApplications ??= new List<ApplicationInformation>();
                if (config.KnownApplications.Any(information => information.DelimitedName == delimitedName))
                {
                    // A snapshot is taken because the loop removes items from KnownApplications
                    // while it walks the matches.
                    var appsWithNameToRemove = config.KnownApplications.Where(information =>
                        information.DelimitedName == delimitedName).ToList();

                    var firstDone = false;

                    // Can get into the state of having multiple applications of the same name (e.g. made by another config file)
                    // Remove them all, but only process the first

                    foreach (var information in appsWithNameToRemove)
                    {
                        config.KnownApplications.Remove(information);
                        if (firstDone)
                            continue;
                        // Keeps the stored version when the assembly carries none.
                        information.Version = version ?? information.Version;
                        
                        // If UpdateVersion is smaller than or equal to the current version, set it to blank
                        information.UpdateVersion ??= "";
                        // Only an UpdateVersion in "version;url" form is checked, and it is
                        // cleared when the comparer ranks the offered version at or below the
                        // installed one.
                        if (information.UpdateVersion.Split(";").Length > 1)
                        {
                            var updateInfo = information.UpdateVersion.Split(";");
                            if (versionComparer.Compare(updateInfo[0], information.Version) <= 0)
                            {
                                information.UpdateVersion = "";
                            }
                        }
                        
                        information.IsInstalled = true;
                        information.CanLaunch = canLaunch;
                        information.Location = assembly.Location;
                        information.AssemblyName = assembly.GetName().Name ?? "";
                        // The single processed entry goes back at the end of the list, unsorted,
                        // and any other entries with this name have already been dropped.
                        config.KnownApplications.Add(information);
                        firstDone = true;
                    }

                    await ConfigManager.UpdateConfig(config);
                }
        }
    }
}
