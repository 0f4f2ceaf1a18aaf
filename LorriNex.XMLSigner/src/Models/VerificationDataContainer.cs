/*
 * Holds one signature's signer details for display, with translated labels and a length-capped
 * DisplayName that combines subject and issuer.
 */
using System.Collections.Generic;
using LorriNex.Translations;

namespace LorriNex.XMLSigner.Models
{
    public class VerificationDataContainer
    {
        /// <summary>
        /// The combined text is returned whole when it is under 85 characters; otherwise it is cut
        /// to 82 characters plus "...", giving exactly 85. For example, a 100-character combination
        /// comes back as its first 82 characters followed by "...".
        /// </summary>
        public string DisplayName
        {
            get
            {
                string initial = SubjectName + " - " + IssuerName;
                if (initial.Length < 85)
                {
                    return initial;
                }

                initial = initial.Substring(0, 82);
                initial += "...";

                return initial;
            }
        }

        public string IssuerName { get; set; }
        public string SubjectName { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureAlgorithm { get; set; }
        public bool CertificateValid { get; set; }
        /// <summary>
        /// Only reflects the boolean set by the caller; it does no checking of its own.
        /// </summary>
        public string CertificateValidString => CertificateValid ? LanguageUtils.Translated("Msg_Valid", "Valid") : LanguageUtils.Translated("Msg_Invalid", "Invalid");

        /// <summary>
        /// Set to true for each entry built by VerifySignature.
        /// </summary>
        public bool ShowVerification { get; set; }

        //These should be simple strings...
        public List<CertInfoValueContainer> IssuerInfo { get; set; }
        /// <summary>
        /// Filled with the issuer and subject name attributes in the order the distinguished name
        /// lists them.
        /// </summary>
        public List<CertInfoValueContainer> SubjectInfo { get; set; }

        public string Lbl_IssuerName => LanguageUtils.Translated("Lbl_IssuerName", "Issuer Name");
        public string Lbl_SubjectName => LanguageUtils.Translated("Lbl_SubjectName", "Subject Name");
        public string Lbl_SignatureTime => LanguageUtils.Translated("Lbl_SignatureTime", "Signature Time");
        public string Lbl_TimestampServer => LanguageUtils.Translated("Lbl_TimestampServer", "TimestampServer");
        public string Lbl_SignatureAlgorithm => LanguageUtils.Translated("Lbl_SignatureAlgorithm", "SignatureAlgorithm");
        public string Lbl_CertificateValidity => LanguageUtils.Translated("Lbl_CertificateValidity", "Certificate Validity");
        public string ShowCertTranslated => LanguageUtils.Translated("Btn_ShowCert", "View Certificate");
        public string ShowCaTranslated => LanguageUtils.Translated("Btn_ShowCa", "View CA Certificate");
    }
}
