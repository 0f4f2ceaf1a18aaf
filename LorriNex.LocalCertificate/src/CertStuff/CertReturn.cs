namespace LorriNex.LocalCertificate.CertStuff
{
    /// <summary>
    /// A signing certificate offered to the user.
    /// </summary>
    public class CertReturn
    {
        /// <summary>
        /// The name shown for the certificate
        /// </summary>
        public string CertName { get; set; }
        /// <summary>
        /// The certificate, DER encoded, in base64
        /// </summary>
        public string DataB64 { get; set; }
        /// <summary>
        /// The serial number in hex, as the certificate store finds it
        /// </summary>
        public string SerialNumber { get; set; }
    }
}
