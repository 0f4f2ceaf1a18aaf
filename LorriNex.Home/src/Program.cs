/*
 * Starts Sentry error reporting, then builds and runs the Avalonia desktop app with App as its
 * application class. Main returns only after the app shuts down, and leaving the using block then
 * disposes the Sentry SDK.
 */
using System;
using Avalonia;
using Avalonia.Logging;
using Avalonia.ReactiveUI;
using Avalonia.Dialogs;
using Sentry;

namespace LorriNex.Home
{
    class Program
    {
        public static void Main(string[] args)
        {
            using (SentrySdk.Init("https://SENTRY_PUBLIC_KEY@o0.ingest.sentry.io/0"))
            {
                // Each RenderingMode array is tried in order. The native backend uses only
                // Software on macOS and otherwise OpenGL before Software, Windows tries ANGLE EGL
                // before Software, and X11 tries EGL before Software.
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
                    RenderingMode = OperatingSystem.IsMacOS()
                        ? new[] { AvaloniaNativeRenderingMode.Software }
                        : new[] { AvaloniaNativeRenderingMode.OpenGl, AvaloniaNativeRenderingMode.Software }
                })
                .With(new Win32PlatformOptions
                {
                    RenderingMode = new[] { Win32RenderingMode.AngleEgl, Win32RenderingMode.Software }
                })
                .With(new X11PlatformOptions
                {
                    RenderingMode = new[] { X11RenderingMode.Egl, X11RenderingMode.Software }
                })
                .With(new MacOSPlatformOptions
                {
                    ShowInDock = true
                });
    }
}
