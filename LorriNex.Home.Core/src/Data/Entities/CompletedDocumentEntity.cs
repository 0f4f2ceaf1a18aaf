/*
 * Row of the completed-documents cache, read and written through HomeDbContext.UserCompletedDocs.
 * Id comes from BaseEntity<long>. HomeDbContext marks every string property as required, so each
 * text field must be set before saving.
 */
using System.ComponentModel.DataAnnotations.Schema;
using LorriNex.Home.Core.Data.Entities.Base;

namespace LorriNex.Home.Core.Data.Entities
{
    /// <summary>
    /// Row of the completedDocs table.
    /// </summary>
    public class CompletedDocumentEntity : BaseEntity<long>
    {
        public string ActivityField { get; set; }

        public string CreatedUserEmailField { get; set; }

        public string CreatedUserFullNameField { get; set; }

        public int CreatedUserIDField { get; set; }

        public int DocIDField { get; set; }

        public string DocumentCreatedDateField { get; set; }

        public string DocumentNameField { get; set; }

        /// <summary>
        /// Stored in an INTEGER column, as SQLite has no boolean type.
        /// </summary>
        public bool Outdated { get; set; }

        public int PageCountField { get; set; }

        public string PriorityField { get; set; }

        public string UserEmailField { get; set; }

        /// <summary>
        /// Ticked in the completed list; not stored.
        /// </summary>
        [NotMapped]
        public bool Selected { get; set; }

        public CompletedDocumentEntity() : base() { }
    }
}
