// Stand-in for FirmaXadesNetCore.Signature(.Parameters) in the FirmaXadesNetCore XAdES library (not
// served here): the signature document and the signing parameters XML Signer sets.
using System;
using System.Collections.Generic;
using System.Xml;
using FirmaXadesNetCore.Crypto;
using Microsoft.Xades;

namespace FirmaXadesNetCore.Signature
{
    public class SignatureDocument
    {
        public XmlDocument Document { get; set; }
        public XadesSignedXml XadesSignature { get; set; }

        public void Save(string fileName) => Document.Save(fileName);
    }
}

namespace FirmaXadesNetCore.Signature.Parameters
{
    /// <summary>
    /// Only ENVELOPING exists in this stub, whereas FirmaXadesNetCore also defines enveloped and
    /// detached packagings.
    /// </summary>
    public enum SignaturePackaging
    {
        ENVELOPING
    }

    public class SignatureParameters
    {
        public SignatureMethod SignatureMethod { get; set; }
        public DateTime? SigningDate { get; set; }
        public SignaturePolicyInfo SignaturePolicyInfo { get; set; }
        public SignaturePackaging SignaturePackaging { get; set; }
        public DataFormat DataFormat { get; set; }
        public Signer Signer { get; set; }
        public List<SignatureCommitment> SignatureCommitments { get; } = new List<SignatureCommitment>();
        public SignerRole SignerRole { get; set; }
    }

    /// <summary>
    /// This class is empty in this stub, whereas the library's class carries a policy identifier,
    /// hash and URI.
    /// </summary>
    public class SignaturePolicyInfo
    {
    }

    public class DataFormat
    {
        public string MimeType { get; set; }
    }

    public class SignatureCommitment
    {
        public SignatureCommitment(SignatureCommitmentType commitmentType) => CommitmentType = commitmentType;

        public SignatureCommitmentType CommitmentType { get; }
    }

    public class SignatureCommitmentType
    {
        public static readonly SignatureCommitmentType ProofOfOrigin = new SignatureCommitmentType("http://uri.etsi.org/01903/v1.2.2#ProofOfOrigin");

        private SignatureCommitmentType(string uri) => URI = uri;

        public string URI { get; }
    }

    public class SignerRole
    {
        public List<string> ClaimedRoles { get; } = new List<string>();
    }
}
