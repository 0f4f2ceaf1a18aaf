namespace LorriNex.Core.Enums
{
    /// <summary>
    /// The type of signing used for this document. 
    /// </summary>
    public enum SigningType
    {
        Basic = 0,
        CertificateManager = 1,
        Dss = 2,
        Firma = 3,
        /// <summary>
        /// Other is 99, which leaves 4 to 98 free for new types.
        /// </summary>
        Other = 99
    }
}
