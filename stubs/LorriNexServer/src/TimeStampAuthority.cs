// Stand-in for the time-stamp authority the signing certificates name: answers RFC 3161 queries with
// BouncyCastle's TSP classes, signing with an RSA TSA certificate made at start.
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509.Store;

namespace LorriNexServer
{
    public class TimeStampAuthority
    {
        private readonly TimeStampResponseGenerator _generator;
        private long _serial;

        public TimeStampAuthority()
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=LorriNex Stand-in TSA", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.8") }, true));
            using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            var tsaCertificate = DotNetUtilities.FromX509Certificate(certificate);
            var tokens = new TimeStampTokenGenerator(DotNetUtilities.GetRsaKeyPair(key).Private, tsaCertificate, TspAlgorithms.Sha256, "2.999.1");
            // Sent only when the query asks for the certificate.
            tokens.SetCertificates(X509StoreFactory.Create("Certificate/Collection", new X509CollectionStoreParameters(new[] { tsaCertificate })));
            _generator = new TimeStampResponseGenerator(tokens, TspAlgorithms.Allowed);
        }

        public byte[] Respond(byte[] query)
        {
            lock (_generator)
                return _generator.Generate(new TimeStampRequest(query), BigInteger.ValueOf(++_serial), DateTime.UtcNow).GetEncoded();
        }
    }
}
