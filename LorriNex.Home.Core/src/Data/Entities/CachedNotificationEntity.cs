using System;
using LorriNex.Home.Core.Data.Entities.Base;

namespace LorriNex.Home.Core.Data.Entities
{
    /// <summary>
    /// Row of the notifications table: a server notification kept by its NotificationId.
    /// </summary>
    public class CachedNotificationEntity : BaseEntity<long>
    {
        public string NotificationId { get; set; }

        public string Content { get; set; }

        public string TypeField { get; set; }

        public long DocId { get; set; }

        public DateTime Date { get; set; }

        public CachedNotificationEntity() : base() { }
    }
}
