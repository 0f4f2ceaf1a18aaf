/*
 * Signs in to the LorriNex server with the credentials kept in LorriNexConfig and checks whether
 * the signed-in account may use the running application. Login checks the server URL and
 * reachability, posts the login, copies the token and its expiry into config.UserInfo, fetches the
 * full user info with that token, and saves the config. ValidateLicense calls Login only when the
 * stored email, token or expiry is not usable, then asks the server for the licence values. Every
 * server call also sends the entry assembly's name and version and the install id.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using LorriNex.Core.APIModels;
using LorriNex.Core.Models.Configs;

namespace LorriNex.Core.Functions
{
    /// <summary>
    /// Sign-in with the stored credentials and the licence check of the LorriNex applications.
    /// </summary>
    public static class LicenseUtils
    {
        public static async Task<LoginResponse> Login(LorriNexConfig config)
        {
            // Returns early without contacting the server when the URL is malformed or empty, or
            // when NetworkUtils reports the server as unreachable.
            if (!Uri.IsWellFormedUriString(config.SettingsInformation.ServerUrl, UriKind.RelativeOrAbsolute) 
                || config.SettingsInformation.ServerUrl.IsNullOrEmpty() 
                || !NetworkUtils.CheckForInternetConnection(config.SettingsInformation.ServerUrl))
            {
                return new LoginResponse{ResultField = "failure"};
            }
            
            // The email goes out lower-cased and the password decrypted. An empty string stands in
            // for the name or version when there is no entry assembly.
            var result = await ApiHelper.GetLorriNexApi().Login(new LoginRequest
            {
                UserNameField = config.UserInfo.Email.ToLowerInvariant(),
                PasswordField = config.UserInfo.Password.DecryptSfText()
            }, Assembly.GetEntryAssembly()?.GetName().Name ?? "",
            Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "",
            Bootstrapper.Resolve<LorriNexConfig>().InstallId);

            // The check ignores case, so "Success" and "SUCCESS" also pass.
            if (result.ResultField.ToLower() != "success")
                return new LoginResponse{ResultField = "failed"};

            config.UserInfo ??= new();
            
            // The token and its expiry are what ValidateLicense later checks to decide whether a
            // new login is needed.
            config.UserInfo.Token = result.TokenField.TokenField;
            config.UserInfo.TokenExpiry = result.TokenField.TokenExpiryField;

            // This call runs only after a successful login and passes the login's own token
            // object.
            var response = await ApiHelper.GetLorriNexApi().GetUserInfo(new GetUserInfoRequest
            {
                TokenField = result.TokenField,
                UserEmailField = config.UserInfo.Email
            }, Assembly.GetEntryAssembly()?.GetName().Name ?? "",
            Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "",
            Bootstrapper.Resolve<LorriNexConfig>().InstallId);
            
            config.UserInfo.FullUserInfo = response;
            
            // The config is saved before returning, so the new token and user info are stored.
            await ConfigManager.UpdateConfig(config);

            // The caller receives the server's login response, not a newly built one.
            return result;
        }

        /// <summary>
        /// Asks the server whether the signed-in account may use the application. Returns
        /// "LoginRequired", "AllowUsage", "AccountIncompatible" or the text of an error.
        /// </summary>
        public static async Task<string> ValidateLicense(string[] allowedAccountTypes)
        {
            var config = Bootstrapper.Resolve<LorriNexConfig>();
            try
            {
                // A new login happens when any of three things holds: the email is not valid, the
                // token is empty, or the expiry is earlier than the local DateTime.Now.
                if (!config.UserInfo.Email.IsEmail() || config.UserInfo.Token.IsNullOrEmpty() ||
                    config.UserInfo.TokenExpiry < DateTime.Now)
                {
                    if ((await Login(config)).ResultField.ToLower() != "success")
                        return "LoginRequired";
                }
            }
            catch (Exception)
            {
                // Any exception during the check or the new login, such as a network or HTTP
                // error, is reported as "LoginRequired".
                return "LoginRequired";
            }

            try
            {
                var response = await ApiHelper.GetLorriNexApi().GetLicenseValidateValues(
                    new GetLicenseValidateValuesRequest
                    {
                        TokenField = config.UserInfo.TokenField,
                        UserEmailField = config.UserInfo.Email,
                        SFURLField = config.SettingsInformation.ServerUrl
                    }, Assembly.GetEntryAssembly()?.GetName().Name ?? "",
                    Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "", config.InstallId);

                // When the result is not "success" (case ignored), the server's own result text is
                // returned. "failed" is returned when that text is null.
                if (response.ResultField?.ToLower() != "success")
                    return response.ResultField ?? "failed";
                // The account type must equal one of the allowed types exactly, with case counted.
                // For example, allowing {"Pro"} rejects "pro".
                return allowedAccountTypes.Contains(response.AccountTypeField) ? "AllowUsage" : "AccountIncompatible";
            }
            catch (Exception e)
            {
                // Any other failure is returned as the exception's message, so callers get free
                // text rather than one of the three fixed values.
                return e.Message;
            }
        }
    }
}
