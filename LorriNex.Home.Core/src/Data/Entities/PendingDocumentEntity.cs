using Microsoft.EntityFrameworkCore;
using LorriNex.Core.Enums;
using LorriNex.Home.Core.Data.Entities.Base;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorriNex.Home.Core.Data.Entities
{
    /// <summary>
    /// Row of the pendingDocs table; the model marks every text column required, though the
    /// columns Initial_DB made still accept null.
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

        public String? UserEmailField { get; set; }

        /// <summary>
        /// Ticked in the pending list; not stored.
        /// </summary>
        [NotMapped]
        public bool Selected { get; set; }

        /// <summary>
        /// ActionRequiredField read as an action; text that names none gives NotApplicable.
        /// </summary>
        [NotMapped]
        public DocumentActions ActionRequired =>
            Enum.TryParse(ActionRequiredField, true, out DocumentActions action) ? action : DocumentActions.NotApplicable;

        public PendingDocumentEntity() : base() { }
    }
}
