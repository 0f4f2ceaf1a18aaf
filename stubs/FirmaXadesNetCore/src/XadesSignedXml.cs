// Stand-in for Microsoft.Xades in the FirmaXadesNetCore XAdES library (not served here): a signature
// read from a file, checked by System.Security.Cryptography.Xml SignedXml.
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Microsoft.Xades
{
    public class XadesSignedXml : SignedXml
    {
        public const string XadesNamespaceUri = "http://uri.etsi.org/01903/v1.3.2#";

        /// <summary>
        /// Reads the ds:Signature element of a loaded document.
        /// </summary>
        public XadesSignedXml(XmlElement value) : base(value.OwnerDocument)
        {
            LoadXml(value);
            var signingTime = value.GetElementsByTagName("SigningTime", XadesNamespaceUri).Cast<XmlElement>().FirstOrDefault();
            if (signingTime != null)
            {
                XadesObject.QualifyingProperties.SignedProperties.SignedSignatureProperties.SigningTime =
                    XmlConvert.ToDateTime(signingTime.InnerText, XmlDateTimeSerializationMode.Local);
            }
        }

        public XadesObject XadesObject { get; } = new XadesObject();

        /// <summary>
        /// The certificate carried in KeyInfo.
        /// </summary>
        public X509Certificate2 GetSigningCertificate() =>
            KeyInfo.OfType<KeyInfoX509Data>().Select(data => data.Certificates?[0] as X509Certificate2).FirstOrDefault(c => c != null);
    }

    public class XadesObject
    {
        public QualifyingProperties QualifyingProperties { get; } = new QualifyingProperties();
    }

    public class QualifyingProperties
    {
        public SignedProperties SignedProperties { get; } = new SignedProperties();
    }

    public class SignedProperties
    {
        public SignedSignatureProperties SignedSignatureProperties { get; } = new SignedSignatureProperties();
    }

    public class SignedSignatureProperties
    {
        public DateTime SigningTime { get; set; }
    }
}
