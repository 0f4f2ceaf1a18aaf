// Stand-in for FirmaXadesNetCore.Crypto in the FirmaXadesNetCore XAdES library (not served here).
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;

namespace FirmaXadesNetCore.Crypto
{
    public class SignatureMethod
    {
        public static readonly SignatureMethod RSAwithSHA1 = new SignatureMethod("RSAwithSHA1", SignedXml.XmlDsigRSASHA1Url, SignedXml.XmlDsigSHA1Url);
        public static readonly SignatureMethod RSAwithSHA256 = new SignatureMethod("RSAwithSHA256", SignedXml.XmlDsigRSASHA256Url, SignedXml.XmlDsigSHA256Url);
        public static readonly SignatureMethod RSAwithSHA512 = new SignatureMethod("RSAwithSHA512", SignedXml.XmlDsigRSASHA512Url, SignedXml.XmlDsigSHA512Url);

        private SignatureMethod(string name, string uri, string digestUri)
        {
            Name = name;
            URI = uri;
            DigestURI = digestUri;
        }

        public string Name { get; }
        public string URI { get; }
        public string DigestURI { get; }
    }

    /// <summary>
    /// Signs with the certificate's RSA private key.
    /// </summary>
    public class Signer
    {
        public Signer(X509Certificate2 certificate)
        {
            Certificate = certificate;
            SigningKey = certificate.GetRSAPrivateKey() ?? throw new Exception("The certificate has no RSA private key");
        }

        public X509Certificate2 Certificate { get; }
        public RSA SigningKey { get; }
    }
}
