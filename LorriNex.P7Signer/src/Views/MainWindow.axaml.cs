/*
 * Wires the main window's named controls, some found inside SigningControl and
 * VerificationControl, to a MainWindowViewModel that holds the chosen certificate, hash algorithm,
 * files and output folder. Selection handlers push control state into the view model, and signing
 * and verification run through it, with outcomes reported in translated message boxes. The
 * constructor must load the XAML before looking up any control. LaunchFileValidation lets startup
 * code switch tabs and validate a file given on the command line.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using LorriNex.LocalCertificate.CertStuff;
using LorriNex.P7Signer.Models;
using LorriNex.P7Signer.ViewModels;
using LorriNex.P7Signer.Views.Components;
using LorriNex.Translations;
using ReactiveUI;
using System.Collections.Generic;
using Nito.AsyncEx;

namespace LorriNex.P7Signer.Views
{
    public class MainWindow : Window
    {
        public MainWindow()
        {
            // The FindControl lookups below depend on the loaded XAML and find nothing before it.
            InitializeComponent();

            // Created before any handler or RefreshCerts call that reads it.
            ViewModel = new MainWindowViewModel();

            DataContext = ViewModel;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            SigningControl = this.FindControl<SigningControl>("SigningControl");
            VerificationControl = this.FindControl<VerificationControl>("VerificationControl");

            CloseWindow = ReactiveCommand.Create(Close);
            MinimizeWindow = ReactiveCommand.Create(() => { WindowState = WindowState.Minimized; });

            // Pressing on the top bar or the logo starts a window drag, so the window can be moved
            // by those areas.
            this.FindControl<Border>("TopBar").PointerPressed += (o, e) => { BeginMoveDrag(e); };
            this.FindControl<Image>("LogoImage").PointerPressed += (o, e) => { BeginMoveDrag(e); };

            // The combo box belongs to SigningControl, so it is looked up there rather than on the
            // window.
            CertSelectionBox = SigningControl.FindControl<ComboBox>("CertSelectionBox");
            CertSelectionBox.SelectionChanged += (sender, args) =>
            {
                // A cleared selection, or an item that isn't a CertReturn, sets CertSerial to
                // null.
                ViewModel.CertSerial = (CertSelectionBox.SelectedItem as CertReturn)?.SerialNumber;
            };

            // RefreshCerts is async void, so the constructor doesn't wait for it, and the combo
            // box is filled later through the dispatcher.
            RefreshCerts();

            var hashSelectionBox = SigningControl.FindControl<ComboBox>("HashSelectionBox");
            hashSelectionBox.SelectionChanged +=
                (sender, args) =>
                {
                    // A null selection falls back to "SHA256"; the items come from Enum.GetNames,
                    // so any selected name parses.
                    ViewModel.HashAlgorithm =
                        Enum.Parse<HashAlgorithm>(hashSelectionBox.SelectedItem as string ?? "SHA256");
                };
            hashSelectionBox.ItemsSource = Enum.GetNames(typeof(HashAlgorithm));
            // The handler is attached before this assignment, so the initial selection also sets
            // ViewModel.HashAlgorithm.
            hashSelectionBox.SelectedItem = "SHA256";

            FileListBox = SigningControl.FindControl<ListBox>("FileList");
            FileListBox.SelectionChanged += (_, _) =>
            {
                // Selecting a listed file removes it from ViewModel.Files, once the selection has
                // finished changing.
                if (FileListBox.SelectedItem is string removeFile)
                    Dispatcher.UIThread.Post(() => ViewModel.Files.Remove(removeFile));
            };

            OutputFolderBox = SigningControl.FindControl<TextBlock>("OutputFolderBox");


            // Any pointer press on the window hides the verification tooltips.
            this.PointerPressed += (_, _) => { VerificationControl.VerificationInfoContainer.HideTooltips(); };
        }

        private ComboBox CertSelectionBox { get; }
        private ListBox FileListBox { get; }
        private TextBlock OutputFolderBox { get; }
        private MainWindowViewModel ViewModel { get; }
        private SigningControl SigningControl { get; }
        private VerificationControl VerificationControl { get; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CloseWindow { get; set; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> MinimizeWindow { get; set; }

        /// <summary>
        /// A missing file does nothing. The returned task of ValidateFile is not awaited, so this
        /// method returns before validation ends.
        /// </summary>
        public void LaunchFileValidation(string fileName)
        {
            if (File.Exists(fileName))
            {
                this.FindControl<TabControl>("Tabs").SelectedIndex = 1;

                ValidateFile(fileName);
            }
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        /// <summary>
        /// Certificates load off the UI thread and the combo box is filled through the dispatcher;
        /// the error callback's key becomes the message box text under an error title.
        /// </summary>
        public async void RefreshCerts()
        {
            await Task.Run(() =>
            {
                ViewModel.GetCerts(errorKey =>
                {
                    Dispatcher.UIThread.Post(() => MessageBox.Show(this,
                        LanguageUtils.Translated(errorKey, "Something went wrong."),
                        LanguageUtils.Translated("Msg_GenericError", "Error"), Models.MessageBoxButtons.Ok));

                });

                // This runs after GetCerts returns, so AvailableCerts reflects the finished load
                // even when the error callback fired.
                Dispatcher.UIThread.Post(() => { CertSelectionBox.ItemsSource = ViewModel.AvailableCerts; });
            });
        }

        public async void SelectFile()
        {
            OpenFileDialog fileDialog = new OpenFileDialog {AllowMultiple = true};
            string[] fileNames = await fileDialog.ShowAsync(this);
            // A cancelled dialog returns null or an empty array and leaves the file list
            // unchanged.
            if (fileNames == null || fileNames.Length == 0) return;

            foreach (string fileName in fileNames)
            {
                // Paths that no longer exist are skipped silently.
                if (File.Exists(fileName))
                {
                    ViewModel.Files.Add(fileName);
                }
            }

            // ItemsSource is reassigned to the same collection each time files are added.
            Dispatcher.UIThread.Post(() => { FileListBox.ItemsSource = ViewModel.Files; });
        }

        public async void SelectOutputFolder()
        {
            OpenFolderDialog folderDialog = new OpenFolderDialog();

            string directory = await folderDialog.ShowAsync(this);
            // Directory.Exists returns false for null, so cancelling keeps the previous SaveDir,
            // and the text block below still shows it.
            if (Directory.Exists(directory))
            {
                ViewModel.SaveDir = directory;
            }

            Dispatcher.UIThread.Post(() => { OutputFolderBox.Text = ViewModel.SaveDir; });
        }

        public async void Sign()
        {
            // A false result produces the generic error message instead of the success message.
            bool result = await ViewModel.GenerateSignatures();

            await MessageBox.Show(this,
                result
                    ? LanguageUtils.Translated("Msg_SigningComplete", "Signing Completed")
                    : LanguageUtils.Translated("Msg_SomethingWrong", "Something went wrong"),
                result
                    ? LanguageUtils.Translated("Msg_GenericSuccess", "Success")
                    : LanguageUtils.Translated("Msg_GenericError", "Error"), Models.MessageBoxButtons.Ok);
        }

        public async void SelectValidationFile()
        {
            // Tooltips are hidden before the dialog opens over them.
            VerificationControl.VerificationInfoContainer.HideTooltips();
            OpenFileDialog fileDialog = new OpenFileDialog
            {
                AllowMultiple = false,
                Filters = new List<FileDialogFilter>(new[]
                {
                    new FileDialogFilter
                    {
                        // The filter allows the same two extensions that the startup argument
                        // check accepts.
                        Name = "PKCS#7 Files",
                        Extensions = new List<string>(new[] {"p7s", "p7m"})
                    }
                })
            };
            string[] fileNames = await fileDialog.ShowAsync(this);
            if (fileNames == null || fileNames.Length == 0) return;

            // The dialog allows one file, and only the first entry is used.
            await ValidateFile(fileNames[0]);
        }

        private async Task ValidateFile(string fileName)
        {
            // The result stays null if the file is missing or verification throws.
            VerificationResult verificationResult = null;

            if (File.Exists(fileName))
            {
                try
                {
                    // VerifySignature is synchronous and runs on the caller's thread.
                    verificationResult = ViewModel.VerifySignature(fileName);
                }
                catch (Exception e)
                {
                    await MessageBox.Show(this,
                        LanguageUtils.Translated("Msg_SomethingWrong", "Something went wrong"),
                        LanguageUtils.Translated("Msg_GenericError", "Error"), Models.MessageBoxButtons.Ok);
                }
            }

            // A null result is replaced by a new VerificationResult, so a failed or missing file
            // replaces the previous file's result shown in the control.
            VerificationControl.SetDataContext(verificationResult ?? new VerificationResult());
        }
    }
}
