// Stand-in for the FirmaXadesNetCore XAdES library (not served here): only the members LorriNex XML
// Signer calls, doing the real signing and checking through System.Security.Cryptography.Xml.
using System;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using FirmaXadesNetCore.Signature;
using FirmaXadesNetCore.Signature.Parameters;
using Microsoft.Xades;

namespace FirmaXadesNetCore
{
    public class XadesService
    {
        private const string Ds = SignedXml.XmlDsigNamespaceUrl;

        /// <summary>
        /// An enveloping signature: the document and the XAdES signed properties are ds:Objects
        /// inside the ds:Signature, each covered by a reference.
        /// </summary>
        public SignatureDocument Sign(Stream input, SignatureParameters parameters)
        {
            // This stub never reads SignaturePackaging and always nests the loaded document inside
            // the signature. FirmaXadesNetCore instead builds enveloped, enveloping or detached
            // signatures, as that setting asks.
            var content = new XmlDocument {PreserveWhitespace = true};
            content.Load(input);
            var certificate = parameters.Signer.Certificate;
            var id = "Signature-" + Guid.NewGuid().ToString("N");

            var skeleton = new XmlDocument {PreserveWhitespace = true};
            var signature = (XmlElement) skeleton.AppendChild(skeleton.CreateElement("Signature", Ds));
            signature.SetAttribute("Id", id);
            var dataObject = Add(signature, "Object", Ds);
            dataObject.SetAttribute("Id", id + "-Object");
            dataObject.SetAttribute("MimeType", parameters.DataFormat?.MimeType ?? "text/xml");
            dataObject.AppendChild(skeleton.ImportNode(content.DocumentElement, true));

            var qualifying = Add(Add(signature, "Object", Ds), "xades:QualifyingProperties");
            qualifying.SetAttribute("Target", "#" + id);
            var signedProperties = Add(qualifying, "xades:SignedProperties");
            signedProperties.SetAttribute("Id", id + "-SignedProperties");
            var signatureProperties = Add(signedProperties, "xades:SignedSignatureProperties");
            Add(signatureProperties, "xades:SigningTime").InnerText =
                XmlConvert.ToString(parameters.SigningDate ?? DateTime.Now, XmlDateTimeSerializationMode.Local);
            var cert = Add(Add(signatureProperties, "xades:SigningCertificate"), "xades:Cert");
            var certDigest = Add(cert, "xades:CertDigest");
            Add(certDigest, "DigestMethod", Ds).SetAttribute("Algorithm", SignedXml.XmlDsigSHA256Url);
            Add(certDigest, "DigestValue", Ds).InnerText = Convert.ToBase64String(SHA256.HashData(certificate.RawData));
            var issuerSerial = Add(cert, "xades:IssuerSerial");
            Add(issuerSerial, "X509IssuerName", Ds).InnerText = certificate.Issuer;
            Add(issuerSerial, "X509SerialNumber", Ds).InnerText = new BigInteger(certificate.SerialNumberBytes.Span, false, true).ToString();
            if (parameters.SignerRole?.ClaimedRoles.Count > 0)
            {
                var roles = Add(Add(signatureProperties, "xades:SignerRole"), "xades:ClaimedRoles");
                parameters.SignerRole.ClaimedRoles.ForEach(role => Add(roles, "xades:ClaimedRole").InnerText = role);
            }

            var objectProperties = Add(signedProperties, "xades:SignedDataObjectProperties");
            var format = Add(objectProperties, "xades:DataObjectFormat");
            format.SetAttribute("ObjectReference", "#" + id + "-Reference");
            Add(format, "xades:MimeType").InnerText = dataObject.GetAttribute("MimeType");
            foreach (var commitment in parameters.SignatureCommitments)
            {
                var indication = Add(objectProperties, "xades:CommitmentTypeIndication");
                Add(Add(indication, "xades:CommitmentTypeId"), "xades:Identifier").InnerText = commitment.CommitmentType.URI;
                Add(indication, "xades:AllSignedDataObjects");
            }

            // Read back from text, so the signed tree has the namespace declarations the saved file has.
            var document = new XmlDocument {PreserveWhitespace = true};
            document.LoadXml(skeleton.OuterXml);
            var signedXml = new SignedXml(document) {SigningKey = parameters.Signer.SigningKey};
            signedXml.SignedInfo.SignatureMethod = parameters.SignatureMethod.URI;
            signedXml.AddReference(new Reference("#" + id + "-Object") {Id = id + "-Reference", DigestMethod = parameters.SignatureMethod.DigestURI});
            signedXml.AddReference(new Reference("#" + id + "-SignedProperties")
                {Type = "http://uri.etsi.org/01903#SignedProperties", DigestMethod = parameters.SignatureMethod.DigestURI});
            signedXml.KeyInfo.AddClause(new KeyInfoX509Data(certificate));
            signedXml.ComputeSignature();

            var firstObject = document.DocumentElement.FirstChild;
            foreach (XmlNode node in signedXml.GetXml().ChildNodes)
            {
                document.DocumentElement.InsertBefore(document.ImportNode(node, true), firstObject);
            }

            return Read(document)[0];
        }

        public SignatureDocument[] Load(Stream input)
        {
            var document = new XmlDocument {PreserveWhitespace = true};
            document.Load(input);
            return Read(document);
        }

        private static SignatureDocument[] Read(XmlDocument document) =>
            document.GetElementsByTagName("Signature", Ds).Cast<XmlElement>()
                .Select(element => new SignatureDocument {Document = document, XadesSignature = new XadesSignedXml(element)}).ToArray();

        private static XmlElement Add(XmlElement parent, string name, string ns = XadesSignedXml.XadesNamespaceUri) =>
            (XmlElement) parent.AppendChild(parent.OwnerDocument.CreateElement(name, ns));
    }
}
