using System;
using Newtonsoft.Json;
using LorriNex.Core.APIModels;

namespace LorriNex.Core.Models.Information
{
    /// <summary>
    /// Stores information about the currently authenticated user
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// The email address of the authenticated user
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// The unhashed password of the authenticated user
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// An API Token
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// The DateTime of the API Token Expiry
        /// </summary>
        public DateTime TokenExpiry { get; set; }
        /// <summary>
        /// Whether to keep authentication between executions
        /// </summary>
        public bool KeepLoggedIn { get; set; }
        /// <summary>
        /// The user account information from the server
        /// </summary>
        public GetUserInfoResponse FullUserInfo { get; set; }
        /// <summary>
        /// The full Token object
        /// </summary>
        [JsonIgnore]
        public Token TokenField => new Token() {TokenField = Token, TokenExpiryField = TokenExpiry};
    }
}
