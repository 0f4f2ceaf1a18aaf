/*
 * Loads the application's XAML and, on desktop startup, registers the services, migrates the local
 * database and chooses the first window. The steps run in order: the services are registered in
 * Bootstrapper first, because the config and the database context are resolved from it right
 * after. The database is migrated and the thread culture set before any window is built. With
 * stored credentials, a blocking sign-in picks the MainWindow constructor, and a failure anywhere
 * still leads to a default MainWindow.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Microsoft.EntityFrameworkCore;
using Nito.AsyncEx.Synchronous;
using Sentry;
using LorriNex.Home.Functions.Notifications;
using LorriNex.Core.APIModels;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using LorriNex.Home.Core.Data;
using LorriNex.Home.ViewModels;
using LorriNex.Home.ViewModels.Components;
using LorriNex.Home.Views;
using Splat;

namespace LorriNex.Home
{
    public class App : Application
    {
        public override void Initialize()
        {
            AvaloniaXamlLoader.Load(this);
        }

        /// <summary>
        /// Ends the app with exit code 0 under the classic desktop lifetime; under any other
        /// lifetime the call does nothing.
        /// </summary>
        public void CloseApp()
        {
            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                desktop.Shutdown(0);
            }
        }

        public override void OnFrameworkInitializationCompleted()
        {
            // Service registration and window setup happen only under the desktop lifetime, while
            // the base call at the end runs either way.
            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                // The config and the database context are registered with Register, so every
                // Resolve builds a new instance. The lazy singletons are built on first Resolve
                // and then shared.
                Bootstrapper.Init(resolver =>
                {
                    resolver.Register(() =>
                    {
                        return ConfigManager.GetConfigData<LorriNexConfig>(new LorriNexConfig());
                    });

                    // Each Resolve gets its own context: the lists, searches, notifications and
                    // timers use it from several threads at once, which one context can't take.
                    resolver.Register(() =>
                    {
                        return new HomeDbContext();
                    });

                    resolver.RegisterLazySingleton(() =>
                    {
                        return new MainWindowViewModel();
                    });
                    
                    resolver.RegisterLazySingleton(() =>
                    {
                        return new CompletedViewModel();
                    });
                    
                    resolver.RegisterLazySingleton(() =>
                    {
                        return new PendingViewModel();
                    });
                    
                    resolver.RegisterLazySingleton(() =>
                    {
                        return new NotificationClient();
                    });
                });
                
                AppListUtils.RegisterInstall(Assembly.GetEntryAssembly(), "LorriNex;Home", false);

                try
                {
                    var config = Bootstrapper.Resolve<LorriNexConfig>();
                    var dbContext = Bootstrapper.Resolve<HomeDbContext>();
                    try
                    {
                        // If migrating fails, the error goes to Sentry and the log, and the
                        // database is then dropped and migrated from scratch, losing any stored
                        // local data. A failure of that second attempt is swallowed and startup
                        // goes on.
                        dbContext.Database.Migrate();
                    }
                    catch (Exception e)
                    {
                        SentrySdk.CaptureException(e);
                        Logger.LogMessage(e, Assembly.GetExecutingAssembly(), "HMAX0053");
                        
                        try
                        {
                            dbContext.Database.EnsureDeleted();
                            dbContext.Database.Migrate();
                        }
                        catch (Exception) { }
                    }

                    // Only the current thread, the UI thread here, gets the culture. A language
                    // name that CultureInfo rejects throws into the outer catch, which shows the
                    // default window with no culture set.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(config.SettingsInformation.Language);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(config.SettingsInformation.Language);

                    if (config.UserInfo.Email.IsEmail() && config.UserInfo.KeepLoggedIn && config.UserInfo.Password.Length > 0)
                    {
                        // The sign-in runs on the thread pool while this UI thread blocks until it
                        // ends, so its awaits don't need the blocked thread to resume. Exceptions
                        // come back unwrapped and fall to the outer catch.
                        var result = Task.Run(async () => await Login(config)).WaitAndUnwrapException();
                        // The result is lowered before comparing, so "Success" or "SUCCESS" both
                        // pick MainWindow(false); any other text picks the parameterless
                        // constructor.
                        desktop.MainWindow = result.ResultField.ToLower().Equals("success")
                            ? new MainWindow(false)
                            : new MainWindow();
                    }
                    else
                    {
                        desktop.MainWindow = new MainWindow();
                    }
                }
                catch (Exception)
                {
                    // Exceptions from resolving the config, setting the culture or signing in all
                    // end here, so startup still assigns a window.
                    desktop.MainWindow = new MainWindow();
                }
            }

            base.OnFrameworkInitializationCompleted();
        }

        /// <summary>
        /// Signs in again with the stored credentials (LicenseUtils.Login).
        /// </summary>
        private static Task<LoginResponse> Login(LorriNexConfig config) => LicenseUtils.Login(config);
    }
}
