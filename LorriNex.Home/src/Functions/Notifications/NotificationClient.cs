/*
 * Connects to the server's notification hub over SignalR and turns pushed messages into on-screen
 * toasts. Init builds the connection from the configured server URL, starts it in the background,
 * and binds two hub methods. When the server calls "Register", the client answers with the stored
 * user's email and token, but only for a live, kept login. When it calls "ShowNotification", a
 * ten-second toast is posted to the UI thread and the main window's notification list is
 * refreshed.
 */
using System;
using System.Threading.Tasks;
using Avalonia.Threading;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using LorriNex.Home.Core.ApiModels;
using LorriNex.Home.Core.Functions;
using LorriNex.Home.ViewModels;

namespace LorriNex.Home.Functions.Notifications
{
    public class NotificationClient
    {
        /// <summary>
        /// Stays null until Init runs; the null-forgiving initializer only quiets nullable
        /// warnings, so any use before Init fails.
        /// </summary>
        public HubConnection HubConnection { get; private set; } = null!;

        public void Init()
        {
            // The hub path is appended to the configured server URL, and JSON payload property
            // names are matched ignoring case when deserialized.
            HubConnection = new HubConnectionBuilder()
                .WithUrl(
                    $"{Bootstrapper.Resolve<LorriNexConfig>().SettingsInformation.ServerUrl}/homeapi/hub/notificationhub")
                .WithAutomaticReconnect(new ContinuousRetryPolicy())
                .AddJsonProtocol(options => { options.PayloadSerializerOptions.PropertyNameCaseInsensitive = true; })
                .Build();

            // Start is async void, so Init continues at once without waiting for the connection to
            // open.
            Start();

            HubConnection.On("Register", Register);
            HubConnection.On<Notification>("ShowNotification", ShowNotification);
        }

        /// <summary>
        /// The automatic reconnect covers only a connection once made, so a first start that fails
        /// (e.g. the server is not reachable yet) is tried again after the reconnect delays.
        /// </summary>
        private async void Start()
        {
            var retryPolicy = new ContinuousRetryPolicy();
            // The attempt count is handed to the policy as PreviousRetryCount; the loop ends only
            // on a successful start or when the policy returns no delay.
            for (var retries = 0; ; retries++)
            {
                try
                {
                    await HubConnection.StartAsync();
                    return;
                }
                catch (Exception e)
                {
                    var delay = retryPolicy.NextRetryDelay(new RetryContext { PreviousRetryCount = retries, RetryReason = e });
                    if (delay == null)
                        return;
                    await Task.Delay(delay.Value);
                }
            }
        }

        private void ShowNotification(Notification serverNotification)
        {
            try
            {
                // Title, body and link are copied from the server message, and every toast expires
                // after ten seconds.
                var notification = new NotificationViewModel
                {
                    Message = serverNotification.Body,
                    Title = serverNotification.Title,
                    Link = serverNotification.Link,
                    Expiration = TimeSpan.FromSeconds(10)
                };

                // The hub calls this on a pool thread; the toast is shown on the UI thread.
                Dispatcher.UIThread.Post(() => Bootstrapper.Resolve<MainWindowViewModel>().NotificationManager?.Show(notification));
                // This call is not posted to the UI thread; it runs on the thread the hub used to
                // deliver the message.
                Bootstrapper.Resolve<MainWindowViewModel>().RefreshNotifications();
            }
            catch
            {
                // Any failure while building or showing the toast drops that notification
                // silently, so the handler never throws back into the hub.
                return;
            }
        }

        private void Register()
        {
            var userInfo = Bootstrapper.Resolve<LorriNexConfig>().UserInfo;
            // Registration is skipped when the token has expired, the email does not pass IsEmail,
            // or the user did not choose to stay logged in.
            if (userInfo.TokenExpiry <= DateTime.Now)
                return;
            if (!userInfo.Email.IsEmail())
                return;
            if (!userInfo.KeepLoggedIn)
                return;
            var register = new Registration
            {
                Email = userInfo.Email,
                Notify = true,
                Token = userInfo.Token
            };
            // The send is not awaited, so Register returns before the server receives the
            // registration.
            HubConnection.SendAsync(
                "RegisterUser", register);
        }
    }
}
