/*
 * Tests shared LorriNex helpers: the config file, the app list and installer download from the
 * server, text compression and encryption, the shell and dotnet runners, two comparers,
 * translations and the license check. Most tests first change the saved config through
 * TestSupport.UpdateConfig, and the app-list tests start the server with ServerSupport.StartServer
 * so GetApps has a list to fetch.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using LorriNex.Core.Functions;
using LorriNex.Core.Models;
using LorriNex.Core.Models.Configs;
using LorriNex.Core.Models.Information;
using LorriNex.Translations;
using Xunit;

namespace LorriNex.Tests
{
    public class CoreTests
    {
        [Fact]
        public void ConfigSavedReadsBackAndADamagedFileFallsBackToDefaults()
        {
            TestSupport.UpdateConfig(config => config.SettingsInformation.ServerUrl = "http://127.0.0.1:1/");
            Assert.Equal("http://127.0.0.1:1/", ConfigManager.GetConfigData<LorriNexConfig>(new LorriNexConfig()).SettingsInformation.ServerUrl);

            // Text that cannot be read as a config makes GetConfigData fall back to defaults, seen
            // here as an empty ServerUrl and English.
            File.WriteAllText(CommonVars.ConfigDir + ".config", "not a config");
            var config = ConfigManager.GetConfigData<LorriNexConfig>(new LorriNexConfig());
            Assert.Equal("", config.SettingsInformation.ServerUrl);
            Assert.Equal("en", config.SettingsInformation.Language);
        }

        [Fact]
        public async System.Threading.Tasks.Task AppListSurvivesAnEmptyServerUrlAndAnAppsLocationDownloadsItsInstaller()
        {
            // With no server URL and no known apps, GetApps must return an empty list rather than
            // fail.
            TestSupport.UpdateConfig(config => { config.SettingsInformation.ServerUrl = ""; config.KnownApplications = null; });
            Assert.Empty(await AppListUtils.GetApps());

            await System.Threading.Tasks.Task.Run(ServerSupport.StartServer);
            var app = (await AppListUtils.GetApps()).Find(information => information.DelimitedName == "P7;Signer");
            // The extension is the text after Location's last dot, so a Location ending in ".deb"
            // yields a file ending in "-installer.deb" under the cache folder.
            var file = await NetworkUtils.DownloadFile(app.Location, app.Location.Split(".")[^1],
                app.DelimitedName.StripIllegalChars() + "-installer", CommonVars.DataDir + "cache/");
            Assert.True(File.Exists(file));
            Assert.EndsWith("-installer.deb", file);
        }

        [Fact]
        public async System.Threading.Tasks.Task AppListPutsInstalledAppsLastInNameOrder()
        {
            await System.Threading.Tasks.Task.Run(ServerSupport.StartServer);
            // Beta is listed before Alpha, so Alpha before Beta in the result can only come from
            // sorting by name; the server's two apps come first.
            TestSupport.UpdateConfig(config => config.KnownApplications = new List<ApplicationInformation>
            {
                new() { DelimitedName = "Beta", Name = new[] { "Beta" }, IsInstalled = true },
                new() { DelimitedName = "Alpha", Name = new[] { "Alpha" }, IsInstalled = true }
            });
            Assert.Equal(new[] { "P7 Signer", "XML Signer", "Alpha", "Beta" },
                (await AppListUtils.GetApps()).Select(information => information.FullName));
        }

        [Fact]
        public void LongTextReadsBackFromCompressionAndMachineEncryption()
        {
            var text = string.Concat(Enumerable.Range(0, 5000).Select(i => $"line {i};"));
            Assert.Equal(text, CompressionUtils.Decompress(CompressionUtils.Compress(text)));
            Assert.Equal(text, text.EncryptSfText().DecryptSfText());
        }

        [Fact]
        public void ShellKeepsEscapedQuotesAndDotnetRunsToTheEndOfALongOutput()
        {
            // The command is printf '%s' "a\"b", so the shell must pass the backslash-escaped
            // quote through and print a"b.
            Assert.Equal("a\"b", "printf '%s' \"a\\\"b\"".Bash());

            var folder = Directory.CreateDirectory(Path.Combine(TestSupport.Home, "dotnet-output")).FullName;
            // The F# script writes 70000 spaces to standard output and only then creates a "done"
            // file beside itself, so that file shows the run got past the long output.
            File.WriteAllText(Path.Combine(folder, "t.fsx"),
                "System.Console.Out.Write(String.replicate 70000 \" \")\nSystem.IO.File.WriteAllText(__SOURCE_DIRECTORY__ + \"/done\", \"\")\n");
            $"fsi \"{folder}/t.fsx\"".Dotnet();
            for (var i = 0; i < 300 && !File.Exists(Path.Combine(folder, "done")); i++)
                System.Threading.Thread.Sleep(100);
            Assert.True(File.Exists(Path.Combine(folder, "done")));
        }

        /// <summary>
        /// As a record, Note's equality and hash code follow Text, so after Text changes a
        /// value-based set would no longer find it.
        /// </summary>
        private record Note
        {
            public string Text { get; set; }
        }

        [Fact]
        public void ReferenceComparerFindsAnObjectAfterItsContentChanges()
        {
            var note = new Note { Text = "a" };
            var set = new HashSet<object>(new LorriNex.Core.Functions.ReferenceEqualityComparer()) { note };
            note.Text = "b";
            Assert.Contains(note, set);
        }

        [Fact]
        public void VersionComparerOrdersEachPartAndIgnoresMalformedVersions()
        {
            var comparer = new LorriNexVersionComparer();
            // Parts compare as numbers: 4 is below 10 although "4" sorts after "10" as text.
            Assert.True(comparer.Compare("1.2.3.4", "1.2.3.10") < 0);
            Assert.True(comparer.Compare("2.0.0.0", "1.9.9.9") > 0);
            Assert.Equal(0, comparer.Compare("1.2.3.4", "1.2.3.4"));
            // A two-part version counts as malformed and compares as 0 against a full one.
            Assert.Equal(0, comparer.Compare("1.2", "1.2.3.4"));
        }

        [Fact]
        public void TranslatedFallsBackToTheCallersTextAndEnglishIsOffered()
        {
            CultureInfo.CurrentUICulture = new CultureInfo("de");
            // Under German, Translated gives back the supplied fallback "Save" for saveBtn, and
            // with no fallback the key itself.
            Assert.Equal("Save", "saveBtn".Translated("Save"));
            Assert.Equal("saveBtn", LanguageUtils.Translated("saveBtn"));
            Assert.Contains(LanguageUtils.GetSupportedToolsetLanguages(), culture => culture.Name == "en");
        }

        [Fact]
        public async System.Threading.Tasks.Task ValidateLicenseRequiresALoginWhenNoneIsSaved()
        {
            TestSupport.UpdateConfig(config =>
            {
                config.SettingsInformation.ServerUrl = "";
                config.UserInfo.Email = "";
                config.UserInfo.Token = "";
            });
            Assert.Equal("LoginRequired", await LicenseUtils.ValidateLicense(new[] {"3", "4"}));
        }
    }
}
