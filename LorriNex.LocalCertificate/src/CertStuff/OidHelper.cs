/*
 * Dotted object identifiers kept as strings. DigestAlgorithms.GetDigest matches the four digest
 * constants against an identifier to find its name.
 */
namespace LorriNex.LocalCertificate.CertStuff
{
    /// <summary>
    /// Object identifiers used in signatures.
    /// </summary>
    public static class OidHelper
    {
        public const string Sha1 = "1.3.14.3.2.26";
        public const string Sha256 = "2.16.840.1.101.3.4.2.1";
        public const string Sha384 = "2.16.840.1.101.3.4.2.2";
        public const string Sha512 = "2.16.840.1.101.3.4.2.3";
        public const string SigningTime = "1.2.840.113549.1.9.5";
        public const string SmimeTimestampToken = "1.2.840.113549.1.9.16.2.14";
    }
}
