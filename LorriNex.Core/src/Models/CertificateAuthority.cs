/*
 * Holds certificate authority details as plain string properties, with no defaults, parsing or
 * checks on any value.
 */
namespace LorriNex.Core.Models
{
    /// <summary>
    /// Model for the default CA information
    /// </summary>
    public class CertificateAuthority
    {
        public string CertificateAuthorityID { get; set; }
        public string CertificateAuthorityName { get; set; }
        /// <summary>
        /// Stored as text; no unit or format is enforced here.
        /// </summary>
        public string CertificateAuthorityTimeLength { get; set; }
        public string CertificateAuthorityAlgorithim { get; set; }
        public string CertificateAuthoritySomething { get; set; }
        public string CertificateAuthorityIDTypes { get; set; }
    }
}
