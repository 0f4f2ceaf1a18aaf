/*
 * Defines the headless Avalonia application, named by the assembly attribute, that every UI test
 * runs in. Initialize adds the simple theme, the DataGrid's theme and the core project's
 * Theme.xaml, so controls built by the apps find their styles and resources without a real
 * display.
 */
using Avalonia;
using Avalonia.Headless;
using Avalonia.Markup.Xaml.Styling;
using Avalonia.Themes.Simple;
using LorriNex.Tests;

[assembly: AvaloniaTestApplication(typeof(TestApp))]

namespace LorriNex.Tests
{
    /// <summary>
    /// The headless application the UI tests run in: the themes the apps include.
    /// </summary>
    public class TestApp : Application
    {
        public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<TestApp>()
            .UseHeadless(new AvaloniaHeadlessPlatformOptions());

        public override void Initialize()
        {
            Styles.Add(new SimpleTheme());
            // The StyleInclude base URI points at this test assembly, while Source gives the
            // absolute resource address to load.
            Styles.Add(new StyleInclude(new System.Uri("avares://LorriNex.Tests/"))
                {Source = new System.Uri("avares://Avalonia.Controls.DataGrid/Themes/Simple.xaml")});
            Styles.Add(new StyleInclude(new System.Uri("avares://LorriNex.Tests/"))
                {Source = new System.Uri("avares://LorriNex.Core/LorriNex.Core/Resources/Theme.xaml")});
        }
    }
}
