using System;
using Avalonia;
using Avalonia.Logging;
using Avalonia.Logging.Serilog;
using Avalonia.ReactiveUI;
using Avalonia.Dialogs;
using Sentry;

namespace LorriNex.Home
{
    class Program
    {
        public static void Main(string[] args)
        {
            // Sentry is initialised before Avalonia and disposed only after the app lifetime ends.
            // Exceptions from the whole run are captured, and disposing flushes queued events.
            using (SentrySdk.Init("https://SENTRY_PUBLIC_KEY@o0.ingest.sentry.io/0"))
            {
                // This returns only after the last window closes or Shutdown is called.
                BuildAvaloniaApp(args)
                    .StartWithClassicDesktopLifetime(args);
            }
        }

        // Avalonia configuration, don't remove; also used by visual designer.
        public static AppBuilder BuildAvaloniaApp(string[] args)
            => AppBuilder.Configure<App>()
                .UsePlatformDetect()
                .LogToTrace(LogEventLevel.Warning)
                .UseReactiveUI()
                .UseManagedSystemDialogs()
                .With(new AvaloniaNativePlatformOptions
                {
                    UseGpu = !OperatingSystem.IsMacOS()
                })
                .With(new Win32PlatformOptions
                {
                    AllowEglInitialization = true
                })
                .With(new X11PlatformOptions
                {
                    UseGpu = true,
                    UseEGL = true
                })
                .With(new MacOSPlatformOptions
                {
                    ShowInDock = true
                });
    }
}
