using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace LorriNex.LocalCertificate.CertStuff
{
    /// <summary>
    /// Lists the certificates the user can sign with.
    /// </summary>
    public static class UsbKeyUtilities
    {
        /// <summary>
        /// The certificates with a private key in the CurrentUser\My store, where signing looks
        /// them up by serial number. Errors are reported as translation keys through onError.
        /// </summary>
        public static List<CertReturn> ListCerts(Action<string> onError)
        {
            try
            {
                using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                return store.Certificates.Cast<X509Certificate2>().Where(certificate => certificate.HasPrivateKey)
                    .Select(certificate => new CertReturn
                    {
                        CertName = certificate.GetNameInfo(X509NameType.SimpleName, false),
                        DataB64 = Convert.ToBase64String(certificate.RawData),
                        SerialNumber = certificate.SerialNumber
                    }).ToList();
            }
            catch (Exception)
            {
                onError?.Invoke("Msg_CertificateStoreError");
                return new List<CertReturn>();
            }
        }
    }
}
