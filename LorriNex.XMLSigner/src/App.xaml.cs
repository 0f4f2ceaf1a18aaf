/*
 * At desktop startup this code registers a config factory with the service locator and records the
 * installation. It then applies the configured language to the current thread's cultures and
 * blocks on a license check. Only the "AllowUsage" result creates a main window; every other
 * result shows a message box instead. Failures while registering or setting cultures are
 * swallowed, so startup continues on the existing culture. Non-desktop lifetimes skip all of this
 * and go straight to the base call.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Nito.AsyncEx.Synchronous;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using LorriNex.Translations;
using LorriNex.XMLSigner.Models;
using LorriNex.XMLSigner.Views;
using Splat;

namespace LorriNex.XMLSigner
{
    public class App : Application
    {
        public override void Initialize()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public override void OnFrameworkInitializationCompleted()
        {
            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                Bootstrapper.Init(resolver =>
                {
                    resolver.Register(() => ConfigManager.GetConfigData<LorriNexConfig>(new LorriNexConfig()));
                });

                // Both the install registration and the culture setup share this try, so an
                // exception in RegisterInstall also skips the culture change. An invalid Language
                // name makes CultureInfo throw and leaves the thread's cultures untouched.
                try
                {
                    AppListUtils.RegisterInstall(Assembly.GetEntryAssembly(), "XML;Signer", true);
                    var config = Bootstrapper.Resolve<LorriNexConfig>();
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(config.SettingsInformation.Language);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(config.SettingsInformation.Language);
                }
                catch (Exception)
                {
                    // ignored
                }
                
                // Task.Run moves the async check off the UI thread, so blocking here cannot
                // deadlock on its synchronization context. WaitAndUnwrapException rethrows the
                // original exception rather than an AggregateException.
                switch (Task.Run(async () => await LicenseUtils.ValidateLicense(new[] {"3", "4"})).WaitAndUnwrapException())
                {
                    case "LoginRequired":
                        MessageBox.Show(null, LanguageUtils.Translated("Msg_P7LoginRequired", "You are not logged into LorriNex Home. Please log into LorriNex Home with your LorriNex account before attempting to use this application."), LanguageUtils.Translated("Msg_NotLoggedIn", "Not Logged In"), MessageBoxButtons.Ok);
                        break;
                    case "AllowUsage":
                        // Only this branch assigns MainWindow.
                        desktop.MainWindow = new MainWindow();
                        break;
                    case "AccountIncompatible":
                        MessageBox.Show(null, LanguageUtils.Translated("Msg_P7AccountIncompatibleMessage", "This application requires an SyriVio or TorsaFen account. Please upgrade your account, or contact support (support@vendor.example) for assistance"), LanguageUtils.Translated("Msg_AccountIncompatible", "Incompatible Account"), MessageBoxButtons.Ok);
                        break;
                    // Any other result, including null, lands here.
                    default:
                        MessageBox.Show(null, LanguageUtils.Translated("Msg_SomethingWrong", "Something went wrong."), LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
                        break;
                }
            }

            base.OnFrameworkInitializationCompleted();
        }
    }
}
