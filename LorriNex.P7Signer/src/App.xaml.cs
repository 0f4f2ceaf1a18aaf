/*
 * Starts the desktop app by registering a config factory in the bootstrap container, recording the
 * install, and applying the stored language to the current thread's culture. It then blocks on a
 * license check, and the returned string decides whether a MainWindow is created or a translated
 * message box is shown. A Startup handler passes a .p7s or .p7m file, given as the first
 * command-line argument, to the main window's validation. If the window isn't set yet, it waits
 * once and tries again. Only the "AllowUsage" result assigns desktop.MainWindow, so with any other
 * result the file hand-off finds no window and does nothing.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.Styling;
using Nito.AsyncEx.Synchronous;
using LorriNex.Core.Functions;
using LorriNex.Core.Interfaces;
using LorriNex.Core.Models.Configs;
using LorriNex.P7Signer.Views;
using LorriNex.Translations;
using Splat;

namespace LorriNex.P7Signer
{
    public class App : Application
    {
        public override void Initialize()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public override void OnFrameworkInitializationCompleted()
        {
            // Other lifetimes skip all of this setup and only reach the base call at the end.
            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                //Setup Bootstrap Dependency Container
                Bootstrapper.Init(resolver =>
                {
                    // The factory runs on resolve, reading stored config with a new LorriNexConfig
                    // as the default to fall back on.
                    resolver.Register<LorriNexConfig>(
                        () => ConfigManager.GetConfigData<LorriNexConfig>(new LorriNexConfig()));
                });
                
                //Apply Settings
                try
                {
                    // Any exception from these four lines is swallowed below, and the lines after
                    // the one that throws are skipped; for example, if registration throws, both
                    // cultures stay at the system default.
                    AppListUtils.RegisterInstall(Assembly.GetEntryAssembly(), "P7;Signer", true);
                    LorriNexConfig config = Bootstrapper.Resolve<LorriNexConfig>();
                    // The CultureInfo constructor throws for a null or unknown culture name, which
                    // also leaves the UI culture unchanged.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(config.SettingsInformation.Language);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(config.SettingsInformation.Language);
                }
                catch (Exception e)
                {
                    // ignored
                }

                // The handler looks for desktop.MainWindow, which is only assigned further down by
                // the license switch.
                desktop.Startup += (sender, args) =>
                {
                    string[] fileList = args.Args;

                    // Only the first argument is used, and any later ones are ignored.
                    if (fileList.Length >= 1)
                    {
                        string fileName = fileList[0];

                        if (File.Exists(fileName))
                        {
                            FileInfo fileInfo = new FileInfo(fileName);
                            // Extension includes the leading dot, and lowercasing it lets ".P7S"
                            // match; the test uses Contains, not equality.
                            if (fileInfo.Extension.ToLowerInvariant().Contains("p7s") ||
                                fileInfo.Extension.ToLowerInvariant().Contains("p7m"))
                            {
                                // The pattern match is also false when MainWindow is still null.
                                if (desktop.MainWindow is MainWindow mainWindow)
                                {
                                    mainWindow.LaunchFileValidation(fileName);
                                }
                                else
                                {
                                    // The queued work checks a single time after the delay; if
                                    // there is still no MainWindow, the file is dropped without
                                    // notice.
                                    ThreadPool.QueueUserWorkItem(async state =>
                                    {
                                        //Wait for window init
                                        await Task.Delay(TimeSpan.FromSeconds(5));

                                        if (desktop.MainWindow is MainWindow window)
                                        {
                                            window.LaunchFileValidation(fileName);
                                        }
                                    });
                                }
                            }
                        }
                    }
                };

                // Running the check through Task.Run keeps its continuations off the UI
                // synchronization context, so blocking here with WaitAndUnwrapException doesn't
                // wait on the thread it is blocking; exceptions from the check are rethrown here
                // unwrapped.
                string license = System.Threading.Tasks.Task.Run(async () =>
                        await LicenseUtils.ValidateLicense(new[] {"2", "3", "4"}))
                    .WaitAndUnwrapException();
                // The result is matched as an exact string, and any other value, including null,
                // falls to the default case.
                switch (license)
                {
                    case "LoginRequired":
                        // No window exists yet, so the box has a null owner and MainWindow stays
                        // unset.
                        MessageBox.Show(null,
                            LanguageUtils.Translated("Msg_P7LoginRequired",
                                "You are not logged into LorriNex Home. Please log into LorriNex Home with your LorriNex account before attempting to use this application."),
                            LanguageUtils.Translated("Msg_NotLoggedIn", "Not Logged In"),
                            Models.MessageBoxButtons.Ok);
                        break;
                    case "AllowUsage":
                        // This is the only branch that creates the main window.
                        desktop.MainWindow = new MainWindow();
                        break;
                    case "AccountIncompatible":
                        MessageBox.Show(null,
                            LanguageUtils.Translated("Msg_P7AccountIncompatibleMessage",
                                "This application requires an SFProfessional or SFLegal account. Please upgrade your account, or contact support (support@vendor.example) for assistance"),
                            LanguageUtils.Translated("Msg_AccountIncompatible", "Incompatible Account"),
                            Models.MessageBoxButtons.Ok);
                        break;
                    default:
                        MessageBox.Show(null,
                            LanguageUtils.Translated("Msg_SomethingWrong", "Something went wrong."),
                            LanguageUtils.Translated("Msg_GenericError", "Error"),
                            Models.MessageBoxButtons.Ok);
                        break;
                }
                
            }

            // Runs for every lifetime, whether or not the desktop setup above ran.
            base.OnFrameworkInitializationCompleted();
        }
    }
}
