/*
 * Launches, updates or installs an application described by ApplicationInformation, asking the
 * user through message boxes along the way. LaunchAppOrInstall picks the path. An app that is not
 * installed is downloaded after confirmation. An installed app with a newer update version is
 * offered the update, and declining launches the current copy. Otherwise the app is either
 * launched or reported as not manually launchable. Launching runs the app's location through
 * dotnet via the platform's shell helper. Installing downloads the file into the cache directory
 * and, once the user presses Ok, opens it with the shell.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Threading;
using LorriNex.Core.APIModels;
using LorriNex.Core.Enums;
using LorriNex.Core.Functions;
using LorriNex.Core.Models;
using LorriNex.Core.Models.Configs;
using LorriNex.Core.Models.Information;
using LorriNex.Home.Models;
using LorriNex.Home.Views.Components;
using LorriNex.Translations;

namespace LorriNex.Home.Functions
{
    public class SystemFunctions
    {
        public static async Task LaunchAppOrInstall(ApplicationInformation info)
        {
            if (!info.IsInstalled)
            {
                if ((await MessageBox.Show(null, "Msg_ConfirmAppInstall".Translated("@ is not installed. Would you like to download it?").Replace("@", info.FullName),
                          "Msg_GenericWarning".Translated("Warning"), MessageBoxButtons.YesNo)) != MessageBoxResult.Yes)
                    return;
                await MessageBox.Show(null, "Msg_AppInstalling".Translated("@ will be downloaded. This may take a while.").Replace("@", info.FullName), "Msg_GenericSuccess".Translated("Success"), MessageBoxButtons.Ok);
                // The download runs on a pool thread so this method returns right after the
                // notice; DownloadAndInstall handles its own errors.
                ThreadPool.QueueUserWorkItem(delegate
                {
                    DownloadAndInstall(info);
                });
                return;
            }

            string updateVersion = (info.UpdateVersion ?? "").Split(";")[0];
            if (updateVersion.IsNullOrWhiteSpace())
                updateVersion = "1.0.0.0";
            if (new LorriNexVersionComparer().Compare(updateVersion, info.Version) > 0)
            {
                var result = await MessageBox.Show(null, "Msg_Update".Translated("New version @ is available.\n\nWould you like to download the latest version?").Replace("@", updateVersion),
                    "new_update_available".Translated("New update available"),  MessageBoxButtons.YesNo);
                
                // Any result other than Yes or No falls out of the switch into the launch checks
                // below.
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        // Without a second ";" part, ElementAtOrDefault yields null and the
                        // existing Location is kept.
                        info.Location = info.UpdateVersion?.Split(";").ElementAtOrDefault(1) ?? info.Location;
                        
                        ThreadPool.QueueUserWorkItem(delegate
                        {
                            DownloadAndInstall(info);
                        });
                        return;
                    case MessageBoxResult.No:
                        if (info.CanLaunch)
                            await Task.Run(delegate
                            {
                                LaunchApp(info);
                            });
                        return;
                }
            }
            if (info.IsInstalled && !info.CanLaunch)
            {
                await MessageBox.Show(null, "Msg_AppNotLaunchable".Translated("This app cannot be manually launched. It will launch automatically when needed."), "Msg_GenericWarning".Translated("Warning"),  MessageBoxButtons.Ok);

                return;
            }

            if (info.IsInstalled && info.CanLaunch)
                await Task.Run(delegate
                {
                    LaunchApp(info);
                });
        }

        private static void LaunchApp(ApplicationInformation info)
        {
            try
            {
                // This quoted command string is used only by the Mac branch; Windows and Linux
                // pass just the quoted location to the dotnet helper.
                string launchCommand = $"dotnet \"{info.Location}\";";
                // Platform types other than these three launch nothing.
                switch (SharedFunctions.GetPlatformType())
                {
                    case CommonEnums.PlatformType.Windows:
                    case CommonEnums.PlatformType.Linux:
                        ShellHelper.Dotnet($"\"{info.Location}\"");
                        break;
                    case CommonEnums.PlatformType.Mac:
                        ShellHelper.BashNoOutput(launchCommand);
                        break;
                }
            }
            catch (Exception e)
            {
                // This runs on a pool thread, so the message is posted to the UI thread.
                Dispatcher.UIThread.Post(() => MessageBox.Show(null, "Msg_SomethingWrong".Translated("Something went wrong."), "Msg_GenericError".Translated("Error"), MessageBoxButtons.Ok));
            }
        }

        private static async void DownloadAndInstall(ApplicationInformation info)
        {
            try
            {
                if (!info.Location.IsValidUri())
                    return;
                // The extension is the text after the last dot. For example, "tool.dll" gives
                // "dll", and such a location is refused with an error instead of being downloaded.
                if (info.Location.Split(".")[info.Location.Split(".").Length-1].Contains("dll"))
                {
                    await MessageBox.Show(null, "Msg_SomethingWrong".Translated("Something went wrong."), "Msg_GenericError".Translated("Error"), MessageBoxButtons.Ok);
                    return;
                }
                // The file is saved in the cache folder as the sanitized DelimitedName plus
                // "-installer", with the same extension. A null result means there is no file to
                // open, so the method ends without a message.
                string location = await NetworkUtils.DownloadFile(info.Location,  info.Location.Split(".")[info.Location.Split(".").Length-1], info.DelimitedName.StripIllegalChars() + "-installer", CommonVars.DataDir + "cache/");
                if (location == null)
                    return;
                // This method runs on a pool thread, so the confirmation and installer start are
                // posted to the UI thread.
                Dispatcher.UIThread.Post(async () =>
                {
                    if (await MessageBox.Show(null, "Msg_AppDownloadedInstall".Translated("@ has been downloaded. Press Ok to install").Replace("@", info.FullName), "Msg_GenericSuccess".Translated("Success"),
                            MessageBoxButtons.Ok) == MessageBoxResult.Ok)
                    {
                        // UseShellExecute lets the operating system open the downloaded file with
                        // whatever handler it associates with that type.
                        await Task.Run(() => Process.Start(new ProcessStartInfo {FileName = location, UseShellExecute = true}));
                    }
                });
            }
            catch
            {
                // Only exceptions raised before the post reach this handler; failures inside the
                // posted lambda are not caught here.
                await MessageBox.Show(null, "Msg_SomethingWrong".Translated("Something went wrong."), "Msg_GenericError".Translated("Error"), MessageBoxButtons.Ok);
            }
        }
    }
}
