/*
 * Exercises the PKCS#7 signer end to end: its view model signs temporary files with certificates
 * created in the store, verifies the resulting .p7s files, and keeps a signing history, while
 * headless windows drive the verification tab, saving of signed content and the signing form. Sign
 * is the shared setup, and it also starts a new server whose URL plus "tsa" becomes the
 * certificate's time-stamp address. Until polls for effects that finish after the awaited call
 * returns. UseSaveDialog swaps in SavePicker as the storage provider and must be undone
 * afterwards, or later tests inherit the desktop lifetime and the fake dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Platform;
using Avalonia.Headless.XUnit;
using Avalonia.LogicalTree;
using Avalonia.Platform.Storage;
using Avalonia.Threading;
using LorriNex.Core.Models;
using LorriNex.P7Signer.Models;
using LorriNex.P7Signer.ViewModels;
using LorriNex.P7Signer.Views;
using LorriNex.P7Signer.Views.Components;
using Xunit;

namespace LorriNex.Tests
{
    public class P7SignerTests
    {
        /// <summary>
        /// Creates a fresh folder holding letter.txt, signs it into that same folder and returns
        /// the view model with the expected output path, which is the input name plus ".p7s". The
        /// assertion means every caller starts from a successful signing.
        /// </summary>
        private static async Task<(MainWindowViewModel, string)> Sign(string content)
        {
            // StartServer blocks on Wait, so it runs through Task.Run rather than directly on the
            // test's thread; the URL it returns ends in "/", so appending "tsa" gives a path on
            // that server.
            var certificate = CertSupport.CreateInStore("P7 Test Signer", await Task.Run(ServerSupport.StartServer) + "tsa");
            var dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(dir, "letter.txt"), content);
            var viewModel = new MainWindowViewModel { SaveDir = dir, CertSerial = certificate.SerialNumber };
            viewModel.Files.Add(Path.Combine(dir, "letter.txt"));
            Assert.True(await viewModel.GenerateSignatures());
            return (viewModel, Path.Combine(dir, "letter.txt.p7s"));
        }

        /// <summary>
        /// Checks the condition at once, then after each 100 ms delay, for 50 checks in total
        /// (about 5 seconds), and returns false when time runs out. An exception from the
        /// condition, such as a file that is still missing or locked, counts as "not yet" rather
        /// than failing the test.
        /// </summary>
        private static async Task<bool> Until(Func<bool> condition)
        {
            for (var i = 0; i < 50; i++, await Task.Delay(100))
                try { if (condition()) return true; } catch (Exception) { }
            return false;
        }

        [AvaloniaFact]
        public async Task SignedFileVerifiesWithTheStandInsTimeStampAndTamperingMakesItInvalid()
        {
            var (viewModel, p7s) = await Sign("Dear reader");
            var result = viewModel.VerifySignature(p7s);
            Assert.True(result.Pass);
            Assert.Equal("letter.txt", result.DocumentName);
            // Assert.Single both requires exactly one signer and returns it for the checks that
            // follow.
            var signature = Assert.Single(result.VerificationResults);
            Assert.Equal("LorriNex Stand-in TSA", signature.TimeStampServer);
            Assert.Equal("P7 Test Signer", signature.SubjectName);
            Assert.Equal("SHA-256", signature.SignatureAlgorithm);

            var bytes = File.ReadAllBytes(p7s);
            // Turns the first "Dear" in the encoded file into "Near", so the embedded content no
            // longer matches the signed digest. This relies on the text being stored verbatim
            // inside the .p7s; if IndexOf found nothing it would return -1 and the indexing would
            // throw.
            bytes[bytes.AsSpan().IndexOf("Dear"u8)] = (byte)'N';
            File.WriteAllBytes(p7s, bytes);
            Assert.False(viewModel.VerifySignature(p7s).Pass);
        }

        [AvaloniaFact]
        public void AStrangersSelfMadeCertificateIsInvalidAndASignatureWithoutSigningTimeStillVerifies()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            // The certificate's validity starts a day back, so it is already valid when it signs a
            // moment later.
            using var key = RSA.Create(2048);
            using var stranger = new CertificateRequest("CN=Stranger", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            // Neither signer adds a Pkcs9SigningTime attribute. The stranger certificate is
            // self-signed and never placed in the store, while the second one comes from
            // CertSupport with no time-stamp address.
            foreach (var (name, certificate) in new[] { ("stranger.txt.p7s", stranger), ("untimed.txt.p7s", CertSupport.CreateInStore("Untimed Signer")) })
            {
                var cms = new SignedCms(new ContentInfo("Plain words"u8.ToArray()));
                cms.ComputeSignature(new CmsSigner(certificate));
                File.WriteAllBytes(Path.Combine(dir, name), cms.Encode());
            }

            var viewModel = new MainWindowViewModel();
            Assert.False(viewModel.VerifySignature(Path.Combine(dir, "stranger.txt.p7s")).Pass);
            var untimed = viewModel.VerifySignature(Path.Combine(dir, "untimed.txt.p7s"));
            Assert.True(untimed.Pass);
            // With no signing time in the signature, the time is reported as "N/A" and the
            // signature still passes.
            Assert.Equal("N/A", untimed.VerificationResults[0].SignatureTime);
        }

        [AvaloniaFact]
        public async Task HistoryStartsEmptyFromAnEmptyFileAndKeepsTheSignedFilesNewestFirstAfterAReload()
        {
            Directory.CreateDirectory(CommonVars.DataDir + "p7data");
            // An empty history file must load as an empty list instead of failing to parse.
            File.WriteAllText(CommonVars.DataDir + "p7data/history.json", "");
            Assert.Empty(new MainWindowViewModel().HistoryList);
            var (viewModel, first) = await Sign("For the record");
            var later = Path.Combine(Path.GetDirectoryName(first), "later.txt");
            File.WriteAllText(later, "Later");
            viewModel.Files.Add(later);
            var second = later + ".p7s";
            // Signs a second file with the same view model, so the history holds both entries,
            // with the newer one first.
            Assert.True(await viewModel.GenerateSignatures());
            Assert.Equal(new[] { second, first }, viewModel.HistoryList.Take(2).Select(entry => entry.SignedFileName));
            // The history file is written after GenerateSignatures returns, so the test polls
            // until the newest entry shows up on disk.
            Assert.True(await Until(() => File.ReadAllText(CommonVars.DataDir + "p7data/history.json").Contains(second)));
            // A new view model reads the history from disk, and that read is also polled until the
            // same order and the success flag of the newest entry appear.
            var reloaded = new MainWindowViewModel();
            Assert.True(await Until(() => reloaded.HistoryList.Take(2).Select(entry => entry.SignedFileName).SequenceEqual(new[] { second, first })
                                          && reloaded.HistoryList[0].Success));
        }

        [AvaloniaFact]
        public async Task SigningWithACertificateNotInTheStoreFailsAndKeepsTheFiles()
        {
            // "00" is meant to match no certificate in the store. The test assembly's own file
            // serves as an input that is sure to exist, and a failed signing leaves it in Files.
            var viewModel = new MainWindowViewModel { SaveDir = Path.GetTempPath(), CertSerial = "00" };
            viewModel.Files.Add(typeof(P7SignerTests).Assembly.Location);
            Assert.False(await viewModel.GenerateSignatures());
            Assert.Single(viewModel.Files);
        }

        /// <summary>
        /// Answers the save dialog with a fixed path, as a user would by choosing it.
        /// </summary>
        public class SavePicker : DispatchProxy
        {
            /// <summary>
            /// Static, because DispatchProxy creates its instances itself and they cannot be handed
            /// a path. UseSaveDialog sets it before any dialog opens.
            /// </summary>
            public static string Path;
            /// <summary>
            /// One proxy type plays three roles, chosen by the method called: the factory's
            /// CreateProvider returns a provider, the provider's SaveFilePickerAsync returns a
            /// file, and that file's Path is built from the static Path. Any other member returns
            /// null.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args) => method.Name switch
            {
                "CreateProvider" => Create<IStorageProvider, SavePicker>(),
                "get_CanSave" => true,
                "SaveFilePickerAsync" => Task.FromResult(Create<IStorageFile, SavePicker>()),
                "get_Path" => new Uri(Path),
                _ => null
            };
        }

        /// <summary>
        /// Gives the app the desktop lifetime SaveFile needs and a save dialog that answers path (null
        /// undoes both), through members the reference assemblies hide.
        /// </summary>
        private static void UseSaveDialog(Window window, string path)
        {
            SavePicker.Path = path;
            // Sets the application's private lifetime field directly, using a window-backed
            // desktop lifetime, or clears it when path is null.
            typeof(Application).GetField("_applicationLifetime", BindingFlags.NonPublic | BindingFlags.Instance)!
                .SetValue(Application.Current, path == null ? null : new ClassicDesktopStyleApplicationLifetime { MainWindow = window });
            var locator = typeof(AvaloniaLocator).GetProperty("CurrentMutable", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)!.GetValue(null);
            // Bind<T> and ToConstant<T> are generic, so MakeGenericMethod closes them over
            // IStorageProviderFactory before they are invoked; binding null removes the fake
            // provider.
            var binding = locator!.GetType().GetMethod("Bind")!.MakeGenericMethod(typeof(IStorageProviderFactory)).Invoke(locator, null);
            binding!.GetType().GetMethod("ToConstant")!.MakeGenericMethod(typeof(IStorageProviderFactory))
                .Invoke(binding, new object[] { path == null ? null : DispatchProxy.Create<IStorageProviderFactory, SavePicker>() });
        }

        [AvaloniaFact]
        public async Task AFileSignedElsewhereOpensInTheVerificationTabAndSaveFileWritesItsContent()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            var certificate = CertSupport.CreateInStore("Elsewhere Signer");
            var cms = new SignedCms(new ContentInfo("Signed elsewhere"u8.ToArray()));
            var signer = new CmsSigner(certificate);
            // Unlike the earlier untimed case, this signature carries a signing time but has no
            // time-stamp server, so only that field reads "N/A".
            signer.SignedAttributes.Add(new Pkcs9SigningTime());
            cms.ComputeSignature(signer);
            File.WriteAllBytes(Path.Combine(dir, "note.txt.p7s"), cms.Encode());

            var window = new MainWindow();
            window.Show();
            // Opening a signature file for validation switches the tab control to its second tab,
            // index 1, and gives the verification control the result.
            window.LaunchFileValidation(Path.Combine(dir, "note.txt.p7s"));
            Assert.Equal(1, window.FindControl<TabControl>("Tabs").SelectedIndex);
            var control = window.FindControl<VerificationControl>("VerificationControl");
            var result = Assert.IsType<VerificationResult>(control.DataContext);
            Assert.True(result.Pass);
            Assert.Equal("N/A", result.VerificationResults[0].TimeStampServer);

            UseSaveDialog(window, Path.Combine(dir, "saved.txt"));
            try
            {
                // SaveFile completes in the background, so the saved content is polled rather than
                // read at once.
                control.SaveFile();
                Assert.True(await Until(() => File.ReadAllText(SavePicker.Path) == "Signed elsewhere"));
            }
            finally
            {
                window.Close();
                // Runs in the finally block so that a failed assertion still clears the lifetime
                // and the provider before later tests run.
                UseSaveDialog(window, null);
            }
        }

        [AvaloniaFact]
        public void SignIsEnabledOnlyWithACertificateAFileAndAFolderAndClickingAListedFileRemovesIt()
        {
            var window = new MainWindow();
            window.Show();
            var viewModel = (MainWindowViewModel) window.DataContext;
            var signing = window.FindControl<SigningControl>("SigningControl");
            // Takes the Sign button as the last Button among the control's logical descendants, so
            // this depends on the button's position in the layout.
            var sign = signing.GetLogicalDescendants().OfType<Button>().Last();
            // The serial does not have to exist; only whether a certificate, a file and a folder
            // are set decides the enabled state.
            viewModel.CertSerial = "01";
            viewModel.SaveDir = Directory.CreateTempSubdirectory().FullName;
            Assert.False(sign.IsEffectivelyEnabled);
            viewModel.Files.Add(typeof(P7SignerTests).Assembly.Location);
            Assert.True(sign.IsEffectivelyEnabled);

            signing.FindControl<ListBox>("FileList").SelectedIndex = 0;
            // Runs the queued dispatcher jobs so that removing the selected file, and the re-check
            // of the button, happen before the assertions.
            Dispatcher.UIThread.RunJobs();
            Assert.Empty(viewModel.Files);
            Assert.False(sign.IsEffectivelyEnabled);
            window.Close();
        }
    }
}
