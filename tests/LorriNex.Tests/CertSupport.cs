/*
 * Creates a self-signed 2048-bit RSA certificate for a common name, valid from a day ago for a
 * year, optionally with an extension carrying a time-stamp URL, and stores it with its private
 * key.
 */
using System;
using System.Formats.Asn1;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace LorriNex.Tests
{
    /// <summary>
    /// Makes signing certificates for the tests and puts them, with their keys, into the
    /// CurrentUser\My store (under the tests' HOME).
    /// </summary>
    public static class CertSupport
    {
        /// <summary>
        /// With tsaUrl null no extension is added; the caller owns the returned certificate, which
        /// is not disposed here.
        /// </summary>
        public static X509Certificate2 CreateInStore(string name, string tsaUrl = null)
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest($"CN={name}", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            if (tsaUrl != null)
            {
                var writer = new AsnWriter(AsnEncodingRules.DER);
                using (writer.PushSequence())
                {
                    writer.WriteInteger(1);
                    writer.WriteCharacterString(UniversalTagNumber.IA5String, tsaUrl, new Asn1Tag(TagClass.ContextSpecific, 6));
                    writer.WriteBoolean(false);
                }
                request.CertificateExtensions.Add(new X509Extension("1.2.840.113583.1.1.9.1", writer.Encode(), false));
            }
            using var created = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            // The certificate from CreateSelfSigned relies on key, which is disposed when the
            // method returns; reloading a PFX export with PersistKeySet gives the stored copy a
            // key of its own that is kept.
            var certificate = X509CertificateLoader.LoadPkcs12(created.Export(X509ContentType.Pfx), null,
                X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable);
            using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificate);
            return certificate;
        }
    }
}
