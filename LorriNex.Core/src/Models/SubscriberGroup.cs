namespace LorriNex.Core.Models
{
    /// <summary>
    /// Model for the subscriber group information
    /// </summary>
    public class SubscriberGroup
    {
        public string SubscriberGroupID { get; set; }
        public string SubscriberGroupName { get; set; }
        public string SubscriberGroupSomething { get; set; }
        /// <summary>
        /// All values are plain strings; none is parsed or checked here.
        /// </summary>
        public string SubscriberGroupExtraOU { get; set; }
    }
}
