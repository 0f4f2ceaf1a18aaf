/*
 * Carries the verification details of one signature in display-ready form. Plain string and bool
 * properties hold the values already worked out, and computed properties join them into a display
 * name, a validity word and translated captions. CertInfoValueContainer supplies the name/value
 * pairs listed under issuer and subject.
 */
using System.Collections.Generic;
using LorriNex.Translations;

namespace LorriNex.P7Signer.Models
{
    public class VerificationDataContainer
    {
        /// <summary>
        /// Null name parts join as empty text, so DisplayName still gives " - " at minimum.
        /// </summary>
        public string IssuerName { get; set; }
        public string SubjectName { get; set; }
        public string SignatureTime { get; set; }
        public string TimeStampServer { get; set; }
        public string SignatureAlgorithm { get; set; }
        public bool CertificateValid { get; set; }
        public bool ShowVerification { get; set; }

        /// <summary>
        /// Neither list is set here, so each stays null until assigned.
        /// </summary>
        public List<CertInfoValueContainer> IssuerInfo { get; set; }
        public List<CertInfoValueContainer> SubjectInfo { get; set; }

        /// <summary>
        /// Caps the joined subject and issuer text at 85 characters, so a display line never runs
        /// longer than that.
        /// </summary>
        public string DisplayName
        {
            get
            {
                var combinedName = SubjectName + " - " + IssuerName;
                // A combined string under 85 characters is returned whole. One of exactly 85 is
                // still cut, but the result keeps the same length.
                if (combinedName.Length < 85)
                {
                    return combinedName;
                }

                // For example, 100 characters are cut to 82 and then get "..." added, giving 85.
                combinedName = combinedName.Substring(0, 82);
                combinedName += "...";

                return combinedName;
            }
        }

        /// <summary>
        /// Picks the "Invalid" or "Valid" key from the bool CertificateValid.
        /// </summary>
        public string CertificateValidString => !CertificateValid ? LanguageUtils.Translated("Msg_Invalid", "Invalid") : LanguageUtils.Translated("Msg_Valid", "Valid");

        public string Lbl_IssuerName => LanguageUtils.Translated("Lbl_IssuerName", "Issuer Name");
        public string Lbl_SubjectName => LanguageUtils.Translated("Lbl_SubjectName", "Subject Name");
        public string Lbl_SignatureTime => LanguageUtils.Translated("Lbl_SignatureTime", "Signature Time");
        public string Lbl_TimestampServer => LanguageUtils.Translated("Lbl_TimestampServer", "TimestampServer");
        public string Lbl_SignatureAlgorithm => LanguageUtils.Translated("Lbl_SignatureAlgorithm", "SignatureAlgorithm");
        public string Lbl_CertificateValidity => LanguageUtils.Translated("Lbl_CertificateValidity", "Certificate Validity");

        public string ShowCertTranslated => LanguageUtils.Translated("Btn_ShowCert", "View Certificate");
        public string ShowCaTranslated => LanguageUtils.Translated("Btn_ShowCa", "View CA Certificate");
    }

    /// <summary>
    /// A single caption/value pair, such as one field of a certificate's issuer or subject name.
    /// </summary>
    public class CertInfoValueContainer
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
