namespace LorriNex.LocalCertificate.CertStuff
{
    public static class DigestAlgorithms
    {
        /// <summary>
        /// The name of a digest algorithm from its object identifier, e.g. "SHA-256"; the
        /// identifier itself when it is not known.
        /// </summary>
        public static string GetDigest(string oid) => oid switch
        {
            OidHelper.Sha1 => "SHA-1",
            OidHelper.Sha256 => "SHA-256",
            OidHelper.Sha384 => "SHA-384",
            OidHelper.Sha512 => "SHA-512",
            _ => oid
        };
    }
}
