/*
 * Holds a subscriber's contact details as strings plus a list of SubscriberGroup entries; nothing
 * here creates that list, so SubscriberGroups stays null until assigned.
 */
using System.Collections.Generic;

namespace LorriNex.Core.Models
{
    /// <summary>
    /// Model for the subscriber information
    /// </summary>
    public class Subscriber
    {
        public string SubscriberId { get; set; }
        public string SubscriberFirstName { get; set; }
        public string SubscriberLastName { get; set; }
        public string SubscriberEmail { get; set; }
        public string SubscriberPhoneNumber { get; set; }
        public List<SubscriberGroup> SubscriberGroups { get; set; }
    }
}
