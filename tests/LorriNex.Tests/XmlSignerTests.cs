/*
 * Tests the XML signer's view model and window in a headless session. Open fills a temporary
 * folder with small XML files, adds them to the view model and makes that folder the save
 * directory. The tests then sign the files into .xades files and verify them, tamper with one to
 * check that verification fails, refuse to sign when no certificate is chosen, and check when the
 * Sign button is enabled.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.LogicalTree;
using Avalonia.Threading;
using LorriNex.LocalCertificate.CertStuff;
using LorriNex.XMLSigner.ViewModels;
using LorriNex.XMLSigner.Views;
using LorriNex.XMLSigner.Views.Components;
using Xunit;

namespace LorriNex.Tests
{
    public class XmlSignerTests
    {
        /// <summary>
        /// Each file's content includes its own name, such as "a.xml one", which gives the tamper
        /// test a known piece of signed text to change. Called with no files, it only sets up the
        /// folder and the save directory.
        /// </summary>
        private static (MainWindowViewModel, SigningControl, string) Open(MainWindow window, params string[] files)
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var viewModel = (MainWindowViewModel) window.DataContext;
            foreach (var file in files)
            {
                File.WriteAllText(Path.Combine(folder, file), $"<doc><item>{file} one</item></doc>");
                viewModel.Files.Add(Path.Combine(folder, file));
            }
            viewModel.SaveDir = folder;
            return (viewModel, window.FindControl<SigningControl>("SigningControl"), folder);
        }

        [AvaloniaFact]
        public async Task SignedFilesVerifyAsValidAndATamperedOneAsInvalid()
        {
            var certificate = CertSupport.CreateInStore("XML Test Signer");
            var window = new MainWindow();
            var (viewModel, signing, folder) = Open(window, "a.xml", "b.xml");
            var certBox = signing.FindControl<ComboBox>("CertSelectionBox");
            // The certificate list fills in after the window is created, so this waits up to 100 ×
            // 50 ms (about 5 seconds), running dispatcher jobs in between, until the new
            // certificate appears. A null ItemsSource counts as an empty list.
            for (var i = 0; i < 100 && !(certBox.ItemsSource as IEnumerable<CertReturn> ?? []).Any(c => c.SerialNumber == certificate.SerialNumber); i++)
            {
                Thread.Sleep(50);
                Dispatcher.UIThread.RunJobs();
            }
            // First throws if the certificate never appeared, which ends the test with a clear
            // failure.
            certBox.SelectedItem = (certBox.ItemsSource as IEnumerable<CertReturn>).First(c => c.SerialNumber == certificate.SerialNumber);
            // Choosing SHA512 shows up in each signature's algorithm name, which must end in
            // "rsa-sha512".
            signing.FindControl<ComboBox>("HashSelectionBox").SelectedItem = "SHA512";

            Assert.True(await viewModel.GenerateSignatures());
            // After a successful signing the file list is cleared, and one .xades file is written
            // per input.
            Assert.Empty(viewModel.Files);
            foreach (var name in new[] {"a.xml.xades", "b.xml.xades"})
            {
                var result = MainWindowViewModel.VerifySignature(Path.Combine(folder, name));
                Assert.True(result.Pass && result.ShowPassIcon);
                var signature = Assert.Single(result.VerificationResults);
                Assert.Equal("XML Test Signer", signature.SubjectName);
                Assert.EndsWith("rsa-sha512", signature.SignatureAlgorithm);
            }

            var tampered = Path.Combine(folder, "tampered.xades");
            // Changing one character of the signed element's text breaks the reference digest, so
            // the copy must fail verification and show the fail icon.
            File.WriteAllText(tampered, File.ReadAllText(Path.Combine(folder, "a.xml.xades")).Replace("a.xml one", "a.xml onf"));
            var tamperedResult = MainWindowViewModel.VerifySignature(tampered);
            Assert.False(tamperedResult.Pass);
            Assert.True(tamperedResult.ShowFailIcon);

            var verification = window.FindControl<VerificationControl>("VerificationControl");
            verification.SetDataContext(tamperedResult);
            // SetDataContext passes the first signature result on to the info container that shows
            // its details.
            Assert.Same(tamperedResult.VerificationResults[0], verification.VerificationInfoContainer.DataContext);
        }

        [AvaloniaFact]
        public async Task SigningWithoutAChosenCertificateFails()
        {
            var (viewModel, _, folder) = Open(new MainWindow(), "c.xml");

            // With no certificate selected, signing fails, leaves the file queued and writes no
            // .xades file.
            Assert.False(await viewModel.GenerateSignatures());
            Assert.Single(viewModel.Files);
            Assert.Empty(Directory.GetFiles(folder, "*.xades"));
        }

        [AvaloniaFact]
        public void SignIsEnabledOnlyWithACertificateAFileAndAFolderAndClickingAListedFileRemovesIt()
        {
            var window = new MainWindow();
            window.Show();
            var (viewModel, signing, folder) = Open(window);
            var sign = signing.GetLogicalDescendants().OfType<Button>().Last();
            // Open has already set the save directory, so only the file list is missing and the
            // button stays disabled.
            viewModel.CertSerial = "01";
            Assert.False(sign.IsEffectivelyEnabled);
            File.WriteAllText(Path.Combine(folder, "d.xml"), "<doc/>");
            viewModel.Files.Add(Path.Combine(folder, "d.xml"));
            Assert.True(sign.IsEffectivelyEnabled);

            signing.FindControl<ListBox>("FileList").SelectedIndex = 0;
            Dispatcher.UIThread.RunJobs();
            Assert.Empty(viewModel.Files);
            Assert.False(sign.IsEffectivelyEnabled);
            window.Close();
        }
    }
}
