/*
 * Notification record from the API; its date and document ID are kept as strings.
 */
namespace LorriNex.Core.APIModels
{
    public class ApiNotification
    {
        public string AddDate { get; set; }

        public string DocIDField { get; set; }

        public string Notification { get; set; }

        public string NotificationID { get; set; }

        public string TypeField { get; set; }
    }
}
