using Avalonia;
using Avalonia.ReactiveUI;
using Sentry;

namespace LorriNex.P7Signer
{
    /// <summary>
    /// Sentry is initialised before Avalonia and disposed when the desktop lifetime returns, so its
    /// scope covers the whole run and pending events are flushed on exit.
    /// </summary>
    class Program
    {
        // Initialization code. Don't use any Avalonia, third-party APIs or any
        // SynchronizationContext-reliant code before AppMain is called: things aren't initialized
        // yet and stuff might break.
        public static void Main(string[] args)
        {
            using (SentrySdk.Init("https://00000000000000000000000000000000@o0.ingest.sentry.io/0"))
            {
                BuildAvaloniaApp()
                    .StartWithClassicDesktopLifetime(args);
            }
        }

        // Avalonia configuration, don't remove; also used by visual designer.
        public static AppBuilder BuildAvaloniaApp()
            => AppBuilder.Configure<App>()
                .UsePlatformDetect()
                .LogToTrace()
                .UseReactiveUI();
    }
}
