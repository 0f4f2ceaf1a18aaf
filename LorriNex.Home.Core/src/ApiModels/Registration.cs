namespace LorriNex.Home.Core.ApiModels
{
    /// <summary>
    /// What Home sends to the notification hub with "RegisterUser".
    /// </summary>
    public class Registration
    {
        public string Email { get; set; }

        public bool Notify { get; set; }

        public string Token { get; set; }
    }
}
