/*
 * Nests three enums in a static class, so callers reach them as CommonEnums.CertManClientType,
 * CommonEnums.ConnectionTypes and CommonEnums.PlatformType.
 */
namespace LorriNex.Core.Enums
{
    public static class CommonEnums
    {
        public enum CertManClientType
        {
            DesktopCertMan,
            JavaScriptHandler
        }

        /// <summary>
        /// Values number from zero in declaration order, so WaitingForConnection is the default
        /// value.
        /// </summary>
        public enum ConnectionTypes
        {
            WaitingForConnection,
            Connected,
            Disconnected
        }

        public enum PlatformType
        {
            Windows,
            Linux,
            Mac
        }
    }
}
