/*
 * Summary of a completed document: its ID, name, creation date, priority and activity, plus the
 * creating user's ID, full name and email.
 */
namespace LorriNex.Core.APIModels
{
    public class CompletedInfo
    {
        public string ActivityField { get; set; }

        public string CreatedUserEmailField { get; set; }

        public string CreatedUserFullNameField { get; set; }

        public int CreatedUserIDField { get; set; }

        public int DocIDField { get; set; }

        public string DocumentCreatedDateField { get; set; }

        public string DocumentNameField { get; set; }

        public string PriorityField { get; set; }
    }
}
