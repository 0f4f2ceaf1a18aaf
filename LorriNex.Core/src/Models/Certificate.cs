/*
 * Holds one certificate record as plain settable string properties with no validation or parsing,
 * so statuses, serials and dates keep whatever text form the caller assigns.
 */
namespace LorriNex.Core.Models
{
    /// <summary>
    /// Model for the current users certificate information
    /// </summary>
    public class Certificate
    {
        public string CertificateId { get; set; }
        public string CertificateStatus { get; set; }
        public string CertificateSerial { get; set; }
        public string UserName { get; set; }
        public string UserEmail { get; set; }
        public string UserCountry { get; set; }
        /// <summary>
        /// Kept as text rather than DateTime, so any expiry comparison must parse it first.
        /// </summary>
        public string CertificateExpiryDate { get; set; }
        public string CertificateValidityPeriod { get; set; }
        public string UserIDType { get; set; }
        public string UserIDNumber { get; set; }
        public string CertificateReportStatus { get; set; }
        public string CertificateHanisReport { get; set; }
    }
}
