namespace LorriNex.LocalCertificate.CertStuff
{
    /// <summary>
    /// The digests a signature can be made with.
    /// </summary>
    public enum HashAlgorithm
    {
        SHA1,
        SHA256,
        SHA384,
        SHA512
    }
}
