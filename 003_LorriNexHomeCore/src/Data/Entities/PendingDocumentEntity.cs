using Microsoft.EntityFrameworkCore;
using LorriNex.Core.Utilities;
using LorriNex.Home.Core.Data.Entities.Base;
using LorriNex.Home.Core.Methods;
using LorriNex.Home.Core.Utils.Action;
using System;

namespace LorriNex.Home.Core.Data.Entities
{
    /// <summary>
    /// Row of the pendingDocs table; every column is nullable except the key, the int fields and
    /// the bools, so a missing server value stored here reads back as null, zero or false.
    /// </summary>
    public class PendingDocumentEntity : BaseEntity<long>
    {
        public String? ActionRequiredField { get; set; } 

        public String? ActivityField { get; set; }

        public String? DateRequestedField { get; set; }

        public int DocIDField { get; set; }

        public String? DocumentNameField { get; set; }

        public bool HasFieldsField { get; set; }

        public bool Outdated { get; set; }

        public int PageCountField { get; set; }

        public String? PriorityField { get; set; }

        public int PriorityRatingField { get; set; }

        public String? RequestedByField { get; set; }

        public String? RequestedUserEmailField { get; set; }

        public String? StatusField { get; set; }

        public PendingDocumentEntity() : base() { }
    }
}
