/*
 * Wires named controls from the loaded XAML to a MainWindowViewModel that holds the certificate
 * serial, hash algorithm, file list and output folder used for signing. The public async methods
 * open dialogs or run view-model operations, then push results back to controls through
 * Dispatcher.UIThread.Post. Sign reads whatever state the selection handlers have written into the
 * view model. Validation verifies one file and hands the result, or an empty one, to the
 * verification control.
 */
using System.Collections.Generic;
using System.IO;
using System.Reactive;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using ReactiveUI;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using LorriNex.Translations;
using LorriNex.XMLSigner.Models;
using LorriNex.XMLSigner.ViewModels;
using LorriNex.XMLSigner.Views.Components;
using Splat;

namespace LorriNex.XMLSigner.Views
{
    public class MainWindow : Window
    {
        /// <summary>
        /// Also set as DataContext, so XAML bindings and this code-behind share the same instance
        /// and state.
        /// </summary>
        private MainWindowViewModel ViewModel { get; }
        private SigningControl SigningControl { get; }
        private VerificationControl VerificationControl { get; }
        private ComboBox CertSelectionBox { get; }
        private ListBox FileListBox { get; }
        private TextBlock OutputFolderBox { get; }

        public ReactiveCommand<Unit, Unit> CloseWindow { get; set; }
        public ReactiveCommand<Unit, Unit> MinimizeWindow { get; set; }

        public MainWindow()
        {
            // Must run before any FindControl call below, because the named controls only exist
            // once the XAML tree has been loaded.
            InitializeComponent();
            ViewModel = new MainWindowViewModel();
            DataContext = ViewModel;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            SigningControl = this.FindControl<SigningControl>("SigningControl");
            VerificationControl = this.FindControl<VerificationControl>("VerificationControl");

            CloseWindow = ReactiveCommand.Create(() =>
            {
                // Posting queues the close to run after the command's execution returns, instead
                // of closing the window from inside it.
                Dispatcher.UIThread.Post(this.Close, DispatcherPriority.Normal);
            });

            MinimizeWindow = ReactiveCommand.Create(() =>
            {
                Dispatcher.UIThread.Post(() => { this.WindowState = WindowState.Minimized; }, DispatcherPriority.Normal);
            });

            // Pressing the top bar or the logo starts a window move drag.
            this.FindControl<Border>("TopBar").PointerPressed += (o, e) => this.BeginMoveDrag(e);
            this.FindControl<Image>("LogoImage").PointerPressed += (o, e) => this.BeginMoveDrag(e);

            CertSelectionBox = SigningControl.FindControl<ComboBox>("CertSelectionBox");
            // The handler is attached before RefreshCerts fills the box, so any later selection
            // reaches CertSerial.
            CertSelectionBox.SelectionChanged += CertSelectionBoxOnSelectionChanged;
            RefreshCerts();
            
            var hashSelectionBox = SigningControl.FindControl<ComboBox>("HashSelectionBox");
            hashSelectionBox.SelectionChanged += (sender, args) =>
            {
                ViewModel.HashAlgorithm = System.Enum.Parse<SigningAlgorithm>(hashSelectionBox.SelectedItem as string ?? "SHA256");
            };
            hashSelectionBox.ItemsSource = System.Enum.GetNames(typeof(SigningAlgorithm));
            hashSelectionBox.SelectedItem = "SHA256";
            
            FileListBox = SigningControl.FindControl<ListBox>("FileList");
            // Selecting an entry removes that file from ViewModel.Files, so clicking a listed file
            // drops it. The removal is posted so it runs after the selection has finished changing.
            FileListBox.SelectionChanged += (_, _) =>
            {
                // A null or non-string selection is ignored.
                if (FileListBox.SelectedItem is string file)
                {
                    Dispatcher.UIThread.Post(() => ViewModel.Files.Remove(file));
                }
            };
            OutputFolderBox = SigningControl.FindControl<TextBlock>("OutputFolderBox");

            // Any pointer press on the window hides the verification tooltips.
            PointerPressed += (_, _) =>
            {
                VerificationControl.VerificationInfoContainer.HideTooltips();
            };
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        /// <summary>
        /// Certificate loading runs on the thread pool. The error callback may therefore fire off
        /// the UI thread, which is why it posts the message box. ItemsSource is posted only after
        /// GetCerts returns, so the box is bound to the filled list. As async void, exceptions here
        /// reach no caller.
        /// </summary>
        public async void RefreshCerts()
        {
            await Task.Run(() =>
            {
                ViewModel.GetCerts(errorKey =>
                {
                    Dispatcher.UIThread.Post(() => MessageBox.Show(this, LanguageUtils.Translated(errorKey, "Something went wrong."), LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok));
                });
                Dispatcher.UIThread.Post(() =>
                {
                    CertSelectionBox.ItemsSource = ViewModel.AvailableCerts;
                }, DispatcherPriority.Normal);
            });
            
       
        }

        /// <summary>
        /// Several XML files can be chosen; chosen paths that no longer exist on disk are skipped.
        /// </summary>
        public async void SelectFile()
        {
            var fileDialog = new OpenFileDialog
            {
                AllowMultiple = true,
                Filters = new List<FileDialogFilter>
                {
                    new FileDialogFilter()
                    {
                        Name = "XML Files",
                        Extensions = new List<string>
                        {
                            "xml"
                        }
                    }
                }
            };
            var files = await fileDialog.ShowAsync(this);
            // A cancelled dialog yields null, and this returns early without touching the list.
            if (files == null || files.Length == 0)
            {
                return;
            }

            foreach (var file in files)
            {
                if (File.Exists(file))
                {
                    ViewModel.Files.Add(file);
                }
            }

            Dispatcher.UIThread.Post(() =>
            {
                // ItemsSource is reassigned after each pick so the list box shows ViewModel.Files.
                FileListBox.ItemsSource = ViewModel.Files;
            }, DispatcherPriority.Normal);
        }

        public async void SelectOutputFolder()
        {
            var folder = await new OpenFolderDialog().ShowAsync(this);
            // Directory.Exists returns false for null, so cancelling keeps the previous SaveDir;
            // the text box is refreshed either way.
            if (Directory.Exists(folder))
            {
                ViewModel.SaveDir = folder;
            }

            Dispatcher.UIThread.Post(() =>
            {
                OutputFolderBox.Text = ViewModel.SaveDir;
            }, DispatcherPriority.Normal);
        }

        private void CertSelectionBoxOnSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // A null selection, or an item that is not a CertReturn, sets CertSerial to null.
            ViewModel.CertSerial = (CertSelectionBox.SelectedItem as LocalCertificate.CertStuff.CertReturn)?.SerialNumber;
        }

        public async void Sign()
        {
            // The boolean result selects both the message text and the title shown.
            var result = await ViewModel.GenerateSignatures();
            await MessageBox.Show(this, result ? LanguageUtils.Translated("Msg_SigningComplete", "Signing Completed") : LanguageUtils.Translated("Msg_SomethingWrong", "Something went wrong"),
                result ? LanguageUtils.Translated("Msg_GenericSuccess", "Success") : LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
        }

        public async void SelectValidationFile()
        {
            // Tooltips are hidden before the dialog opens.
            VerificationControl.VerificationInfoContainer.HideTooltips();

            var fileDialog = new OpenFileDialog
            {
                AllowMultiple = false,
                Filters = new List<FileDialogFilter>
                {
                    new FileDialogFilter()
                    {
                        Name = "XaDES Files",
                        Extensions = new List<string>
                        {
                            "xades"
                        }
                    }
                }
            };
            var files = await fileDialog.ShowAsync(this);
            if (files == null || files.Length == 0)
            {
                return;
            }

            VerificationResult? verificationResult = null;
            if (File.Exists(files[0]))
            {
                try
                {
                    // Verification is static and runs synchronously on the UI thread. Any
                    // exception becomes a generic error box.
                    verificationResult = MainWindowViewModel.VerifySignature(files[0]);
                }
                catch (System.Exception)
                {
                    await MessageBox.Show(this, LanguageUtils.Translated("Msg_SomethingWrong", "Something went wrong"),
                        LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
                }
            }

            VerificationControl.SetDataContext(verificationResult ?? new VerificationResult());
        }
    }
}
