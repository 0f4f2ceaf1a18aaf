using System;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using LorriNex.Home.ViewModels;

namespace LorriNex.Home.Views.Components
{
    /// <summary>
    /// The window's notification manager: each NotificationViewModel's toast closes after its own
    /// Expiration, where Show(object) alone would close every toast after 5 seconds.
    /// </summary>
    public class TimedNotificationManager : WindowNotificationManager, IManagedNotificationManager
    {
        public TimedNotificationManager(Window host) : base(host)
        {
        }

        protected override Type StyleKeyOverride => typeof(WindowNotificationManager);

        public new void Show(object content)
        {
            Show(content, NotificationType.Information, (content as NotificationViewModel)?.Expiration);
        }
    }
}
