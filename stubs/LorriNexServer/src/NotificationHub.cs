// Stand-in for the LorriNex server's notification hub: asks each new connection to register and ties
// it to the user whose token it sends, so that user's notifications are pushed to it.
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;

namespace LorriNexServer
{
    public class Registration
    {
        public string Email { get; set; }
        public bool Notify { get; set; }
        public string Token { get; set; }
    }

    public class Notification
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public string Link { get; set; }
    }

    public class NotificationHub : Hub
    {
        private readonly LorriNexApi _api;

        public NotificationHub(LorriNexApi api) => _api = api;

        public override Task OnConnectedAsync()
        {
            // The client attaches its handlers only after starting the connection, so this waits a moment.
            var caller = Clients.Caller;
            Task.Delay(1000).ContinueWith(_ => caller.SendAsync("Register"));
            return base.OnConnectedAsync();
        }

        public Task RegisterUser(Registration registration)
        {
            User user;
            lock (_api)
                user = _api.UserOfToken(registration?.Token);
            if (user == null || !registration.Notify || !user.Email.Equals(registration.Email, System.StringComparison.OrdinalIgnoreCase))
                return Task.CompletedTask;
            return Groups.AddToGroupAsync(Context.ConnectionId, user.Email);
        }
    }
}
