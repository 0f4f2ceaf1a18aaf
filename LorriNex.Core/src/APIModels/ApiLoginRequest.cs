/*
 * Request body carrying the user name and password for an API login.
 */
namespace LorriNex.Core.APIModels
{
    public class ApiLoginRequest
    {
        public string PasswordField { get; set; }

        public string UserNameField { get; set; }
    }
}
