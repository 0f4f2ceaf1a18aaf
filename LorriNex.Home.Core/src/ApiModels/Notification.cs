namespace LorriNex.Home.Core.ApiModels
{
    /// <summary>
    /// What the notification hub sends with "ShowNotification".
    /// </summary>
    public class Notification
    {
        public string Title { get; set; }

        public string Body { get; set; }

        public string Link { get; set; }
    }
}
