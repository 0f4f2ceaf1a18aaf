/*
 * Shows the outcome of verifying a CMS-signed file and lets the user open or save the content that
 * was signed. A combo box holds the result's entries, and choosing one makes it the data context
 * of the info container, with its tooltips hidden first. SetDataContext swaps in a new
 * VerificationResult and selects the first entry. OpenFile and SaveFile both re-read the signed
 * file named by result.FileName, pull out its encapsulated content with BouncyCastle and write it
 * out. On any exception they report to Sentry and show a translated error box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Org.BouncyCastle.Cms;
using LorriNex.Core.Functions;
using LorriNex.Core.Models;
using LorriNex.P7Signer.Models;
using LorriNex.Translations;

namespace LorriNex.P7Signer.Views.Components
{
    public class VerificationControl : UserControl
    {
        private ComboBox SelectionBox { get; }
        public VerificationInfoContainer VerificationInfoContainer { get; }

        public VerificationControl()
        {
            InitializeComponent();
            SelectionBox = this.FindControl<ComboBox>("VerificationCerts");
            VerificationInfoContainer = this.FindControl<VerificationInfoContainer>("InfoContainer");

            // The 'as' cast yields null when nothing is selected, for example while SetDataContext
            // clears the selection, which empties the info container.
            SelectionBox.SelectionChanged += (sender, args) =>
            {
                VerificationInfoContainer.HideTooltips();
                VerificationInfoContainer.DataContext =
                    SelectionBox.SelectedItem as VerificationDataContainer;
            };
            SelectionBox.PointerPressed += (_, __) => { VerificationInfoContainer.HideTooltips(); };

            // Starts with an empty result so bindings have a context before any file has been
            // verified.
            DataContext = new VerificationResult();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public void SetDataContext(VerificationResult verificationResult)
        {
            // Clearing the selection first means setting index 0 below counts as a change, so the
            // handler shows the first entry of the new result.
            SelectionBox.SelectedItem = null;
            VerificationInfoContainer.HideTooltips();
            DataContext = verificationResult;
            SelectionBox.SelectedIndex = 0;
        }

        public async void OpenFile()
        {
            if (DataContext is VerificationResult result)
            {
                // Extracted content goes into a cache folder under the data directory;
                // CreateDirectory does nothing if it already exists.
                var path = $"{CommonVars.DataDir}cache/";
                Directory.CreateDirectory(path);
                // GetFileName drops any directory part, so "docs/report.pdf" becomes "report.pdf";
                // an empty name, "." or ".." names no file, so nothing is opened.
                var fileName = Path.GetFileName(result.DocumentName);
                if (fileName.IsNullOrEmpty() || fileName == "." || fileName == "..")
                {
                    return;
                }

                var fileLocation = $"{path}{fileName}";
                // Resolving both full paths and requiring the prefix keeps the written file inside
                // the cache folder.
                if (!Path.GetFullPath(fileLocation).StartsWith(Path.GetFullPath(path), StringComparison.Ordinal))
                {
                    return;
                }

                try
                {
                    var signedContent = new CmsSignedData(await File.ReadAllBytesAsync(result.FileName)).SignedContent;
                    using var fileStream = File.Create(fileLocation);
                    signedContent.Write(fileStream);
                    fileStream.Close();
                    await fileStream.DisposeAsync();
                    // UseShellExecute hands the file to the system's default application, and
                    // Task.Run keeps the process start off the UI thread.
                    await Task.Run(() => Process.Start(new ProcessStartInfo
                    {
                        FileName = fileLocation,
                        UseShellExecute = true
                    }));
                }
                // As in SaveFile: no signed content, or no application to open it with.
                catch (Exception e)
                {
                    Sentry.SentrySdk.CaptureException(e);
                    // VisualRoot is null when the control is not hosted in a Window, so the box
                    // then gets no owner.
                    await MessageBox.Show(VisualRoot as Window, LanguageUtils.Translated("Msg_SomethingWrong",
                            "Something Went Wrong"),
                        LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
                }
            }
        }

        public async void SaveFile()
        {
            // The desktop lifetime supplies the main window that owns the dialogs; under any other
            // lifetime nothing happens.
            if (DataContext is VerificationResult result &&
                Application.Current.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime lifetime)
            {
                try
                {
                    // If the signed file is gone, the method returns silently without a dialog.
                    if (File.Exists(result.FileName))
                    {
                        var saveFileDialog = new SaveFileDialog {InitialFileName = result.DocumentName};
                        var saveFilePath = await saveFileDialog.ShowAsync(lifetime.MainWindow);
                        // A null or empty path means the dialog was cancelled.
                        if (!saveFilePath.IsNullOrEmpty())
                        {
                            var signedContent = new CmsSignedData(await File.ReadAllBytesAsync(result.FileName)).SignedContent;
                            // File.Create overwrites any existing file at the chosen path.
                            using var fileStream = File.Create(saveFilePath);
                            signedContent.Write(fileStream);
                            fileStream.Close();
                            await fileStream.DisposeAsync();
                            await MessageBox.Show(lifetime.MainWindow, LanguageUtils.Translated("Msg_FileSaved",
                                "File Saved"), LanguageUtils.Translated("Msg_GenericSuccess", "Success"),
                                MessageBoxButtons.Ok);
                        }
                    }
                }
                catch (Exception e)
                {
                    Sentry.SentrySdk.CaptureException(e);
                    await MessageBox.Show(lifetime.MainWindow, LanguageUtils.Translated("Msg_SomethingWrong",
                            "Something Went Wrong"),
                        LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
                }
            }
        }
    }
}
