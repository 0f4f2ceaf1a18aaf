namespace LorriNex.XMLSigner.Models
{
    /// <summary>
    /// The hash of the RSA signature method; the names fill the hash selection box.
    /// </summary>
    public enum SigningAlgorithm
    {
        SHA1,
        SHA256,
        SHA512
    }
}
