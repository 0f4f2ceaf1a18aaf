using System.Formats.Asn1;
using System.Security.Cryptography.X509Certificates;

namespace LorriNex.LocalCertificate.CertStuff
{
    public static class X509Extensions
    {
        /// <summary>
        /// The time-stamp extension: SEQUENCE { version INTEGER, location GeneralName, requiresAuth BOOLEAN OPTIONAL }.
        /// </summary>
        public const string TimestampExtensionOid = "1.2.840.113583.1.1.9.1";

        /// <summary>
        /// The time-stamp server URL the certificate carries, or null.
        /// </summary>
        public static string GetTsaUrl(this X509Certificate2 certificate)
        {
            var extension = certificate.Extensions[TimestampExtensionOid];
            if (extension == null)
                return null;
            try
            {
                var sequence = new AsnReader(extension.RawData, AsnEncodingRules.DER).ReadSequence();
                sequence.ReadInteger();
                return sequence.ReadCharacterString(UniversalTagNumber.IA5String, new Asn1Tag(TagClass.ContextSpecific, 6));
            }
            catch (AsnContentException)
            {
                return null;
            }
        }
    }
}
