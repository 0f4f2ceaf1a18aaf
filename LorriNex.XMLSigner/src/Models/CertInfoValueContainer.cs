/*
 * Plain name/value pair holding one attribute of a certificate's issuer or subject name.
 */
namespace LorriNex.XMLSigner.Models
{
    public class CertInfoValueContainer
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
