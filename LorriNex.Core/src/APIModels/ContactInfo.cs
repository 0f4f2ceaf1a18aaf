/*
 * A contact's user ID, first name, last name and email, all kept as strings.
 */
namespace LorriNex.Core.APIModels
{
    public class ContactInfo
    {
        public string UserEmailField { get; set; }

        public string UserFirstNameField { get; set; }

        public string UserIDField { get; set; }

        public string UserLastNameField { get; set; }
    }
}
