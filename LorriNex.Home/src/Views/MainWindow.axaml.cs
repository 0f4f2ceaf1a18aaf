/*
 * Hosts the main screen, which shows either the app launcher or the document list, and serves as
 * the callback target for the document tabs and the main menu. The constructor sets up the window
 * commands, loads the XAML, resolves the view model and wires up the controls. It then either
 * signs in once the window has opened or loads the user directly. Both paths fill the app buttons
 * from the online list and load the profile picture in the background. A background loop rebuilds
 * the buttons from the offline list every 30 seconds, and a 5-minute timer runs a full user
 * refresh while the window is unfocused. Sign, approve and reject results are moved onto the UI
 * thread, shown in a message box when needed, and followed by a refresh.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using ReactiveUI;
using Sentry;
using LorriNex.Core.APIModels;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Information;
using LorriNex.Home.Core.Functions;
using LorriNex.Home.Interfaces;
using LorriNex.Home.Models;
using LorriNex.Home.ViewModels;
using LorriNex.Home.Views.Components;
using System.Reactive;
using System.Timers;
using Timer = System.Timers.Timer;

namespace LorriNex.Home.Views
{
    /// <summary>
    /// The window passes itself to the view model (InitUserInfo, TriggerFullUserUpdate, LogOut) and
    /// to the tab controls, so that results come back through the public methods below.
    /// </summary>
    public class MainWindow : Window, IDocumentActionsCallback, IMainMenuCallback
    {
        private readonly MainWindowViewModel _viewModel;

        //UI
        private DocumentListControl DocumentList { get; set; }
        private LorriNex.Home.Views.Components.Tabs.PendingTabControl PendingTabControl { get; set; }
        private LorriNex.Home.Views.Components.Tabs.CompletedTabControl CompletedTabControl { get; set; }
        private AppListControl AppList {get;set;}
        private WrapPanel ButtonContainer { get; set; }
        private Image ProfileImage { get; set; }
        private Button SignOut { get; set; }
        private Button HomeButton { get; set; }
        private TabControl TabPanel { get; set; }

        /// <summary>
        /// Created on the first loss of focus and reused afterwards; it stays null until the window
        /// has been deactivated once.
        /// </summary>
        private Timer RefreshTimer {get;set;}

        /// <summary>
        /// Target spacing of the app-button rebuilds done by QueueAppUpdates.
        /// </summary>
        private readonly TimeSpan _updateFrequency = TimeSpan.FromSeconds(30d);
        /// <summary>
        /// Runs forever on a pool thread. It checks the stopwatch every 5 seconds, so a rebuild
        /// happens on the first check at or after 30 seconds, normally after six delays. It uses
        /// InitButtons(false), so these rebuilds read the offline app list and not the network.
        /// </summary>
        private async void QueueAppUpdates()
        {
            var sw = Stopwatch.StartNew();
            while (true)
            {
                while (sw.Elapsed < _updateFrequency)
                {
                    await Task.Delay(5000);
                }
                sw.Restart();
                // Restarting the stopwatch before posting means the next 30 seconds count from
                // this point, not from when the rebuild finishes.
                Dispatcher.UIThread.Post(() => InitButtons(false), DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// The parameterless form always goes through the sign-in flow.
        /// </summary>
        public MainWindow() : this(true)
        {
            
        }

        /// <summary>
        /// Order matters here: the commands, then the XAML, then the view model and controls.
        /// SetupWindowControls needs both the loaded XAML and _viewModel, because it adds the tab
        /// view models to it.
        /// </summary>
        public MainWindow(bool launchLogin)
        {
            // Focus drives the background refresh: losing focus starts the 5-minute timer and
            // regaining focus stops it.
            Activated += (_, _) => OnWindowFocusGained();
            Deactivated += (_, _) => OnWindowFocusLost();

            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            CloseWindow = ReactiveCommand.Create(Close);
            MinimizeWindow = ReactiveCommand.Create(() =>
            {
                WindowState = WindowState.Minimized;
            });
            MaximizeWindow = ReactiveCommand.Create(() =>
            {
                WindowState = WindowState.Maximized;
                // Only one of the two buttons is visible at a time; RestoreWindow below reverses
                // this swap.
                this.FindControl<Button>("RestoreButton").IsVisible = true;
                this.FindControl<Button>("MaximizeButton").IsVisible = false;
            });
            RestoreWindow = ReactiveCommand.Create(() =>
            {
                WindowState = WindowState.Normal;
                this.FindControl<Button>("RestoreButton").IsVisible = false;
                this.FindControl<Button>("MaximizeButton").IsVisible = true;
            });
            // Loaded after the commands exist, so the window buttons bind to them.
            InitializeComponent();
            _viewModel = Bootstrapper.Resolve<MainWindowViewModel>();
            DataContext = _viewModel;
            // At most three notifications are shown at once, stacked at the bottom right.
            _viewModel.NotificationManager = new TimedNotificationManager(this)
            {
                Position = NotificationPosition.BottomRight,
                MaxItems = 3
            };
            SetupWindowControls();
            
            if (launchLogin)
            {
                // Once shown, since the login window may open over this one.
                Opened += (o, e) => Login();
            }
            else
            {
                // Without the login step, the user is taken as already signed in, and user info
                // and online app buttons load immediately.
                _viewModel.InitUserInfo(this);
                InitButtons(true);
                // The image path is fetched off the UI thread. The Bitmap is built and assigned in
                // a posted call, and is skipped if no path came back or the control is missing.
                Task.Run(async () =>
                {
                    var imageLocation = await _viewModel.GetUserProfileImage();
                    if(imageLocation != null)
                    {
                        Dispatcher.UIThread.Post(() =>
                        {
                            if(ProfileImage != null) {
                                ProfileImage.Source = new Bitmap(imageLocation);
                            }
                        }, DispatcherPriority.Background);
                    }
                });
            }
            // Both run on the thread pool whichever path was taken; QueueAppUpdates never returns.
            Task.Run(SavedDataHandler.ClearCache);
            Task.Run(QueueAppUpdates);
        }

        private void SetupWindowControls()
        {
            HomeButton = this.FindControl<Button>("HomeButton");
            DocumentList = this.FindControl<DocumentListControl>("DocumentList");
            AppList = this.FindControl<AppListControl>("AppList");
            SignOut = this.FindControl<Button>("SignOut");
            ProfileImage = this.FindControl<Image>("ProfileImage");
            // The sign-out button is raised above the profile image while the pointer is over the
            // image, and sent back behind once the pointer leaves the button. It can therefore
            // only be clicked after hovering the picture.
            ProfileImage.PointerEntered += (sender, args) =>
            {
                SignOut.ZIndex = 10;
            };
            SignOut.PointerExited += (sender, args) =>
            {
                SignOut.ZIndex = -10;
            };
            // These are looked up inside the child controls, because their names belong to those
            // controls' own XAML.
            ButtonContainer = AppList.FindControl<WrapPanel>("ButtonContainer");
            TabPanel = DocumentList.FindControl<TabControl>("TabPanel");

            // Pressing on the top bar or the logo starts a window drag.
            this.FindControl<Border>("TopBar").PointerPressed += (o, e) => BeginMoveDrag(e);
            this.FindControl<Image>("LogoImage").PointerPressed += (o, e) => BeginMoveDrag(e);

            PendingTabControl = DocumentList.FindControl<LorriNex.Home.Views.Components.Tabs.PendingTabControl>("PendingTabControl");
            // The pending tab gets both callbacks. The completed tab below gets only the main-menu
            // callback, so document actions are reported only from the pending tab.
            PendingTabControl.MainMenuCallback = this;
            PendingTabControl.DocumentActionsCallback = this;
            // Registers the tab's view model with the main view model, which must already be
            // resolved at this point.
            _viewModel.ListViewModels.Add(PendingTabControl.ViewModel);

            CompletedTabControl = DocumentList.FindControl<LorriNex.Home.Views.Components.Tabs.CompletedTabControl>("CompletedTabControl");
            CompletedTabControl.MainMenuCallback = this;
            _viewModel.ListViewModels.Add(CompletedTabControl.ViewModel);
        }

        private void OnWindowFocusGained()
        {
            if(RefreshTimer != null)
            {
                RefreshTimer.Stop();
            }
        }
        /// <summary>
        /// The Elapsed handler is attached once, when the timer is created, so repeated focus
        /// changes do not stack handlers. With AutoReset it fires every 5 minutes on a pool thread
        /// until focus returns.
        /// </summary>
        private void OnWindowFocusLost()
        {
            if(RefreshTimer == null)
            {
                RefreshTimer = new Timer()
                {
                    Interval = TimeSpan.FromMinutes(5).TotalMilliseconds,
                    AutoReset = true
                };
                RefreshTimer.Elapsed += (_, _) =>
                {
                    TriggerUserUpdate();
                };
            }
            RefreshTimer.Start();
        }

        /// <summary>
        /// Tries a silent sign-in first and shows the login dialog only when that fails.
        /// </summary>
        private async void Login()
        {
            var resp = await _viewModel.Authenticate();
            if (!resp.Success)
            {
                //open login window if not signed in, as a dialog over this window: closing it
                //without signing in ends the app, a sign-in goes on below as signed in
                var loginWindow = new LoginWindow();
                // Only a dialog result whose ResultField is "success", in any letter case, keeps
                // the app running. A null result or null field counts as failure, and Close ends
                // the process.
                if ((await loginWindow.ShowDialog<LoginResponse>(this))?.ResultField?.ToLower() != "success")
                    Close();
            }
            // Reached after a silent sign-in or a successful dialog sign-in; it loads the same
            // data as the constructor's non-login path.
            _viewModel.InitUserInfo(this);
            InitButtons(true);
            Task.Run(async () =>
            {
                var imageLocation = await _viewModel.GetUserProfileImage();
                Dispatcher.UIThread.Post(() =>
                {
                    if (ProfileImage != null && imageLocation != null)
                    {
                        ProfileImage.Source = new Bitmap(imageLocation);
                    }
                }, DispatcherPriority.Background);
            });
        }

        /// <summary>
        /// Ends the whole process with exit code 0 rather than closing only this window; the
        /// CloseWindow command and a failed login both end here.
        /// </summary>
        public void Close()
        {
            
            Environment.Exit(0);
        }

        /// <summary>
        /// The audit window is modal to this one, but the call does not wait for it to close.
        /// </summary>
        public void AuditLoaded(int docId, List<ActivityField> auditData)
        {
            new AuditWindow(docId, auditData).ShowDialog(this);
        }

        /// <summary>
        /// Called with true after sign-in and with false from the 30-second loop. The list is read
        /// first, then the container is cleared and one button is added per app, each as a separate
        /// UI-thread post.
        /// </summary>
        private async void InitButtons(bool updateOnline = true)
        {
            List<ApplicationInformation> apps;
            if (updateOnline)
            {
                apps = await _viewModel.GetOnlineApps();
            }
            else
            {
                apps = await _viewModel.GetOfflineApps();
            }
            var comparator = new LorriNexVersionComparer();
            
            // Posts at the same priority run in posting order, so the clear runs before any of the
            // adds queued below.
            Dispatcher.UIThread.Post(() => ButtonContainer?.Children.Clear(), DispatcherPriority.Normal);
            apps?.ForEach((information) =>
            {
                var updateVersion = (information.UpdateVersion ?? "").Split(";")[0];
                if (updateVersion.IsNullOrWhiteSpace())
                {
                    updateVersion = "1.0.0.0";
                }
                var updateAvailable = comparator.Compare(updateVersion, information.Version) > 0;
                // The app matching "LorriNex;Home" gets a button only when a newer version is
                // available; every other app always gets one.
                if (!updateAvailable &&
                    information.DelimitedName == "LorriNex;Home"
                   )
                {
                    return;
                }
                // The button's update flag is also set for apps that are not installed, and those
                // apps show the disabled icon.
                Dispatcher.UIThread.Post(() => ButtonContainer?.Children.Add(new AppLaunchButton()
                {
                    AppDataContext =
                    {
                        GreyName = information.Name[0],
                        BlueName = information.Name.Length > 1 ? information.Name[1] : "",
                        DisplayIcon = new Bitmap(information.IsInstalled
                            ? information.IconLocation
                            : information.IconLocationDisabled),
                        UpdateAvailable = updateAvailable || !information.IsInstalled
                    },
                    Border =
                    {
                        Background = Brush.Parse("#FFFFFF"),
                        BorderBrush = Brush.Parse("#11405E"),
                    },
                    ApplicationInformation = information
                }), DispatcherPriority.Normal);
            });
        }

        private void ShowRefresh()
        {
            PendingTabControl?.Refresh();
            CompletedTabControl?.Refresh();
        }

        /// <summary>
        /// Puts both tabs into their refresh state, then starts the full update on a pool thread
        /// without waiting for it. LoadComplete ends that refresh state.
        /// </summary>
        public async void TriggerUserUpdate()
        {   
            ShowRefresh();
            Task.Run(() => _viewModel.TriggerFullUserUpdate(this));
        }

        public ReactiveCommand<Unit, Unit> CloseWindow { get; set; }
        public ReactiveCommand<Unit, Unit> MinimizeWindow { get; set; }
        public ReactiveCommand<Unit, Unit> MaximizeWindow { get; set; }
        public ReactiveCommand<Unit, Unit> RestoreWindow { get; set; }

        public async void LogOut()
        {
            // Logs out only after the user confirms Yes in the dialog.
            if (await MessageBox.Show(this, Translations.LanguageUtils.Translated("Msg_Logout", "Msg_Logout"),
                    Translations.LanguageUtils.Translated("btn_logout", "Logout"),
                    MessageBoxButtons.YesNo) == MessageBoxResult.Yes)
            {
                _viewModel.LogOut(this);
            }
        }

        /// <summary>
        /// Toggles between the app list and the document list, raising the home button when the app
        /// list is shown. Each control is null-checked, so this is safe to call before setup.
        /// </summary>
        public void SwitchContainers()
        {
            if (AppList != null && AppList.IsVisible)
            {
                AppList.IsVisible = false;
                AppList.ZIndex = 0;
                if (DocumentList != null)
                {
                    DocumentList.IsVisible = true;
                }

                if (HomeButton != null)
                {
                    HomeButton.ZIndex = -10;
                }
            }
            else
            {
                if (AppList != null)
                {
                    AppList.IsVisible = true;
                    AppList.ZIndex = 200;
                }

                if (DocumentList != null)
                {
                    DocumentList.IsVisible = false;
                }

                if (HomeButton != null)
                {
                    HomeButton.ZIndex = 10;
                }
            }
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        /// <summary>
        /// When called from another thread, it re-posts itself to the UI thread and returns, so the
        /// switch below always runs on the UI thread.
        /// </summary>
        public void DocumentSignatureCompleted(WorkflowSignResponse response)
        {
            if (!Dispatcher.UIThread.CheckAccess())
            {
                Dispatcher.UIThread.Post(() => DocumentSignatureCompleted(response), DispatcherPriority.Normal);
            }
            else
            {
                // For example "Success DocId 12" becomes "success". Every branch ends with a user
                // refresh, even after an error.
                switch (response.ResultField.ToLower().Split(' ')[0]) // the result ends in " DocId n"
                {
                    case "success":
                        MessageBox.Show(this, Translations.LanguageUtils.Translated("Msg_SigningComplete", "Signing Completed"),
                            Translations.LanguageUtils.Translated("Msg_GenericSuccess", "Success"), MessageBoxButtons.Ok);
                        TriggerUserUpdate();
                        break;
                    case "network":
                        MessageBox.Show(this,
                            Translations.LanguageUtils.Translated("Msg_NetworkError", "A network error occurred. Please ensure that you are properly connected to the Internet and try again."),
                            Translations.LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
                        TriggerUserUpdate();
                        break;
                    default:
                        MessageBox.Show(this,
                            Translations.LanguageUtils.Translated("Msg_SignError", "An error occurred while trying to sign the document") + $"\n\n{response.ResultField}",
                            Translations.LanguageUtils.Translated("Msg_GenericError", "Error"),
                            MessageBoxButtons.Ok);
                        TriggerUserUpdate();
                        break;
                }
            }
        }

        public void DocumentApprovalCompleted(ApproveDocumentResponse response)
        {
            if (!Dispatcher.UIThread.CheckAccess())
            {
                Dispatcher.UIThread.Post(() => DocumentApprovalCompleted(response), DispatcherPriority.Normal);
            }
            else
            {
                // Here the whole lowercased result is compared, so any extra text after the word
                // falls through to the default message.
                switch (response.ResultField.ToLower())
                {
                    case "success":
                        TriggerUserUpdate();
                        break;
                    case "network":
                        MessageBox.Show(this,
                            Translations.LanguageUtils.Translated("Msg_NetworkError", "A network error occurred. Please ensure that you are properly connected to the Internet and try again."),
                            Translations.LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
                        TriggerUserUpdate();
                        break;
                    default:
                        MessageBox.Show(this, Translations.LanguageUtils.Translated("Msg_SomethingWrong", "Something went wrong"),
                            Translations.LanguageUtils.Translated("Msg_GenericError", "Error"),
                            MessageBoxButtons.Ok);
                        TriggerUserUpdate();
                        break;
                }
            }
        }
        /// <summary>
        /// Handles results the same way as DocumentApprovalCompleted, with the same message for
        /// each result.
        /// </summary>
        public void DocumentRejectionCompleted(RejectDocumentResponse response)
        {
            if (!Dispatcher.UIThread.CheckAccess())
            {
                Dispatcher.UIThread.Post(() => DocumentRejectionCompleted(response), DispatcherPriority.Normal);
            }
            else
            {
                switch (response.ResultField.ToLower())
                {
                    case "success":
                        TriggerUserUpdate();
                        break;
                    case "network":
                        MessageBox.Show(this,
                            Translations.LanguageUtils.Translated("Msg_NetworkError", "A network error occurred. Please ensure that you are properly connected to the Internet and try again."),
                            Translations.LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
                        TriggerUserUpdate();
                        break;
                    default:
                        MessageBox.Show(this, Translations.LanguageUtils.Translated("Msg_SomethingWrong", "Something went wrong"),
                            Translations.LanguageUtils.Translated("Msg_GenericError", "Error"),
                            MessageBoxButtons.Ok);
                        TriggerUserUpdate();
                        break;
                }
            }
        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread, it runs itself again on the UI thread
        /// through InvokeAsync and returns that dialog's result.
        /// </summary>
        public async Task<MessageBoxResult> ShowGenericDialog(string text, string title, MessageBoxButtons buttons)
        {
            if (!Dispatcher.UIThread.CheckAccess())
            {
                return await Dispatcher.UIThread.InvokeAsync(async () => await ShowGenericDialog(text, title, buttons), DispatcherPriority.Normal);  
            }
            else
            {
                return await MessageBox.Show(this, text, title, buttons);
            }
        }

        /// <summary>
        /// Ends the refresh state that ShowRefresh set on both tabs.
        /// </summary>
        public void LoadComplete()
        {
            PendingTabControl?.StopRefresh();
            CompletedTabControl?.StopRefresh();
        }
    }
}
