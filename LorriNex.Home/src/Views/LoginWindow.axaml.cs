/*
 * Runs the sign-in dialog, checking the typed email and password, the configured server URL and
 * the internet connection, in that order, before the view model signs in. A successful sign-in or
 * closing the window ends the dialog with the view model's LoginResult as its result. The window
 * is dragged by its background rectangle or its logo, and it opens the settings dialog.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using LorriNex.Core.APIModels;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using LorriNex.Home.Models;
using LorriNex.Home.ViewModels;
using LorriNex.Home.Views.Components;
using LorriNex.Translations;

namespace LorriNex.Home.Views
{
    public class LoginWindow : Window
    {
        private readonly TextBox _email;
        private readonly TextBox _password;
        private readonly LoginViewModel _viewModel;

        public LoginWindow()
        {
            // The view model becomes the DataContext before the XAML loads, so bindings in the
            // loaded markup find it at once. The FindControl lookups must follow
            // InitializeComponent, which builds the controls.
            _viewModel = new LoginViewModel();
            DataContext = _viewModel;

            InitializeComponent();
            
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            _email = this.FindControl<TextBox>("Email");
            _password = this.FindControl<TextBox>("Password");

            var background = this.FindControl<Avalonia.Controls.Shapes.Rectangle>("Background");
            background.PointerPressed += (o, e) => BeginMoveDrag(e);

            var logoImage = this.FindControl<Image>("LogoImage");
            logoImage.PointerPressed += (o, e) => BeginMoveDrag(e);
            
            // Set after loading, these sizes replace any set in the markup.
            Width = 480;
            Height = 300;
        }

        public void CloseWindow(object sender, RoutedEventArgs e)
        {
            // Closing without a sign-in also returns the view model's LoginResult, so the caller
            // gets whatever the last attempt left there.
            Close(_viewModel.LoginResult);
        }
        
        public async void Login(object sender, RoutedEventArgs e)
        {
            // The email is lowercased the same way as the automatic sign-in at startup. An empty
            // box may hold null, which is checked below as an empty email.
            var request = new LoginRequest
            {
                UserNameField = (_email.Text ?? "").ToLowerInvariant(),
                PasswordField = _password.Text
            };

            // Both local checks run before any config or network work, so a malformed entry never
            // reaches the server.
            if (!request.UserNameField.IsEmail() || request.PasswordField.IsNullOrEmpty())
            {
                await MessageBox.Show(this, LanguageUtils.Translated("Msg_Invalid_UN_PW", "Invalid Username or Password."), LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
                return;
            }

            try
            {
                // The config is resolved anew on each attempt, so a server URL changed in Settings
                // counts on the next click. A failure while resolving or checking it shows the
                // generic message.
                if (!Bootstrapper.Resolve<LorriNexConfig>().SettingsInformation.ServerUrl.IsValidUri())
                {
                    await MessageBox.Show(this, LanguageUtils.Translated("Msg_CheckServer", "Please check your internet connection or server name in Settings"), LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
                    return;
                }
            }
            catch(Exception)
            {
                await MessageBox.Show(this, LanguageUtils.Translated("Msg_SomethingWrong", "Something went wrong"), LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
                return;
            }
            
            if (NetworkUtils.CheckForInternetConnection())
            {
                if (await _viewModel.Login(request))
                {
                    Close(_viewModel.LoginResult);
                }
                else
                {
                    // A rejected sign-in shows the same message as a malformed entry, and the
                    // window stays open for another try.
                    await MessageBox.Show(this, LanguageUtils.Translated("Msg_Invalid_UN_PW", "Invalid Username or Password."), LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
                }
            }
            else
            {
                await MessageBox.Show(this, LanguageUtils.Translated("Msg_NetworkError", "A network error occurred. Please ensure that you are properly connected to the Internet and try again."), LanguageUtils.Translated("Msg_GenericError", "Error"), MessageBoxButtons.Ok);
            }
        }

        public async void OpenSettings(object sender, RoutedEventArgs e)
        {
            // The settings dialog is modal and owned by this window, which stays blocked until it
            // closes.
            await new SettingsWindow().ShowDialog(this);
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
