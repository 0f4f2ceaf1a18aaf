/*
 * Drives a window that signs chosen files into XAdES documents and verifies existing signed files.
 * The user's choices are held in Files, CertSerial, SaveDir and HashAlgorithm, whose setters raise
 * change notifications, and IsFileSelected combines the first three to gate signing. GetCerts
 * fills AvailableCerts from UsbKeyUtilities, while GenerateSignatures looks up the certificate
 * matching CertSerial in the current user's store. Each file then goes through GenerateSignature,
 * which builds the output path, and SignData, which signs the file with the parameters from
 * GetParameters. VerifySignature is static and does not use this state; it loads the signatures
 * from a file and summarises each signer's certificate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FirmaXadesNetCore;
using FirmaXadesNetCore.Crypto;
using FirmaXadesNetCore.Signature;
using FirmaXadesNetCore.Signature.Parameters;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;
using LorriNex.Core.Functions;
using LorriNex.LocalCertificate.CertStuff;
using LorriNex.Translations;
using LorriNex.XMLSigner.Models;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;
using X509CertificateParser = Org.BouncyCastle.X509.X509CertificateParser;

namespace LorriNex.XMLSigner.ViewModels
{
    public class MainWindowViewModel : ViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// New instances start on SHA256, which SignData maps to RSA with SHA-256.
        /// </summary>
        private SigningAlgorithm _hashAlgorithm = SigningAlgorithm.SHA256;

        //A collection of available certs
        private ObservableCollection<CertReturn> _availableCerts;
        private string _certSerial;
        private ObservableCollection<string> _files;

        private string _saveDir;

        public MainWindowViewModel()
        {
            _files = new ObservableCollection<string>();
            // Adding or removing items does not go through the Files setter, so this handler
            // raises the notifications that let bound views and the sign gate refresh after
            // in-place changes.
            _files.CollectionChanged += (_, _) => { OnPropertyChanged(nameof(Files)); OnPropertyChanged(nameof(IsFileSelected)); };

            _availableCerts = new ObservableCollection<CertReturn>();
            _availableCerts.CollectionChanged += (_, _) => { OnPropertyChanged(nameof(AvailableCerts)); };
        }

        /// <summary>
        /// Signing is allowed only when a certificate serial is set, at least one file is queued
        /// and the output folder exists. The folder check runs each time the property is read, so a
        /// folder deleted after selection makes this false.
        /// </summary>
        public bool IsFileSelected => !string.IsNullOrWhiteSpace(_certSerial) &&
                                      Files.Count > 0 &&
                                      !string.IsNullOrWhiteSpace(_saveDir) &&
                                      Directory.Exists(_saveDir);

        public string SelectFile => LanguageUtils.Translated("Btn_SelectFiles", "Select Files");
        public string SelectedFiles => LanguageUtils.Translated("Msg_SelectedFiles", "Selected Files");
        public string OutputFolder => LanguageUtils.Translated("Msg_OutputFolder", "Output Folder");
        public string SelectCert => LanguageUtils.Translated("btn_selectCert", "Select Certificate");
        public string HashAlgo => LanguageUtils.Translated("Msg_HashAlgorithm", "Hash Algorithm");
        public string Sign => LanguageUtils.Translated("Btn_SignDocuments", "Sign Documents");
        public string ClickToRemove => LanguageUtils.Translated("Msg_ClickToRemove", "Click to remove");

        public ObservableCollection<string> Files
        {
            get => _files;
            set
            {
                _files = value;
                OnPropertyChanged(nameof(Files));
                OnPropertyChanged(nameof(IsFileSelected));
            }
        }

        public string CertSerial
        {
            get => _certSerial;
            set
            {
                _certSerial = value;
                OnPropertyChanged(nameof(CertSerial));
                OnPropertyChanged(nameof(IsFileSelected));
            }
        }

        public string SaveDir
        {
            get => _saveDir;
            set
            {
                _saveDir = value;
                OnPropertyChanged(nameof(SaveDir));
                OnPropertyChanged(nameof(IsFileSelected));
            }
        }

        public SigningAlgorithm HashAlgorithm
        {
            get => _hashAlgorithm;
            set
            {
                _hashAlgorithm = value;
                OnPropertyChanged(nameof(HashAlgorithm));
            }
        }

        public ObservableCollection<CertReturn> AvailableCerts
        {
            get => _availableCerts;
            set
            {
                _availableCerts = value;
                OnPropertyChanged(nameof(AvailableCerts));
            }
        }

        /// <summary>
        /// Builds a fresh collection so old entries are dropped, then copies each certificate from
        /// the USB key listing in order, passing onError through to that listing.
        /// </summary>
        public void GetCerts(Action<string> onError)
        {
            List<CertReturn> certs = UsbKeyUtilities.ListCerts(onError);
            AvailableCerts = new ObservableCollection<CertReturn>();

            foreach (CertReturn cert in certs)
            {
                //Its just a plain string, so we do not need to worry about clearing anything.
                if (cert.CertName.Length > 46)
                {
                    // A new entry is made so that only the display name changes; DataB64 and
                    // SerialNumber are copied so the serial-based lookup still works.
                    AvailableCerts.Add(new CertReturn
                        {CertName = cert.CertName.Substring(0, 44) + "...", DataB64 = cert.DataB64, SerialNumber = cert.SerialNumber});
                }
                else
                {
                    AvailableCerts.Add(cert);
                }
            }
        }

        /// <summary>
        /// Any exception gives false and leaves Files intact, including an empty serial match where
        /// matches[0] throws. Files signed before the failure are already written.
        /// </summary>
        public async Task<bool> GenerateSignatures()
        {
            try
            {
                // The using declaration disposes the store even when an exception skips the Close
                // call below.
                using var x509Store = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.My,
                    System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);

                x509Store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.OpenExistingOnly);

                // The final false argument keeps certificates that fail validation, so an expired
                // certificate with this serial is still found.
                System.Security.Cryptography.X509Certificates.X509Certificate2Collection matches =
                    x509Store.Certificates.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindBySerialNumber, _certSerial, false);

                using System.Security.Cryptography.X509Certificates.X509Certificate2 certificate = matches[0];
                // Files are signed one after another with the same certificate, each awaited
                // before the next starts.
                foreach (string file in Files)
                {
                    await GenerateSignature(file, certificate);
                }

                x509Store.Close();
            }
            catch (Exception)
            {
                return false;
            }

            // Clearing the queue fires the CollectionChanged handler, so IsFileSelected turns
            // false after a fully successful run.
            Files.Clear();

            return true;
        }

        /// <summary>
        /// The output name is SaveDir, a slash, the result of RemoveDirectoryInfo and ".xades". For
        /// example, "C:/out" and a returned name "a.xml" give "C:/out/a.xml.xades" before
        /// GetAvailableFileName is applied.
        /// </summary>
        private async Task GenerateSignature(string filename, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
        {
            string filenameonly = filename.RemoveDirectoryInfo();
            string saveFile = (_saveDir + "/" + filenameonly + ".xades").GetAvailableFileName();

            SignData(filename, certificate, _hashAlgorithm, saveFile);
        }

        /// <summary>
        /// Produces enveloping signatures stamped with the local current time, an empty policy, a
        /// text/xml data format, a proof-of-origin commitment and the single claimed role "signer".
        /// </summary>
        private static SignatureParameters GetParameters(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate,
            SignatureMethod signatureMethod)
        {
            //Signatureparameters
            var signatureParameters = new SignatureParameters
            {
                SignatureMethod = signatureMethod,
                SigningDate = DateTime.Now,
                SignaturePolicyInfo = new SignaturePolicyInfo(),
                SignaturePackaging = SignaturePackaging.ENVELOPING
            };

            signatureParameters.DataFormat = new DataFormat
            {
                MimeType = "text/xml"
            };

            signatureParameters.Signer = new Signer(certificate);

            var signatureCommitment = new SignatureCommitment(SignatureCommitmentType.ProofOfOrigin);
            signatureParameters.SignatureCommitments.Add(signatureCommitment);

            signatureParameters.SignerRole = new SignerRole();
            signatureParameters.SignerRole.ClaimedRoles.Add("signer");

            return signatureParameters;
        }

        private static void SignData(string filename, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, SigningAlgorithm algorithm,
            string saveFile)
        {
            // Any algorithm value other than the three listed falls back to RSA with SHA-256.
            SignatureMethod localSignatureMethod = algorithm switch
            {
                SigningAlgorithm.SHA1 => SignatureMethod.RSAwithSHA1,
                SigningAlgorithm.SHA256 => SignatureMethod.RSAwithSHA256,
                SigningAlgorithm.SHA512 => SignatureMethod.RSAwithSHA512,
                _ => SignatureMethod.RSAwithSHA256
            };

            // These argument checks run after the algorithm mapping, which cannot throw, so no
            // file is opened when an argument is null.
            if (filename == null)
            {
                throw new ArgumentNullException(nameof(filename));
            }

            if (saveFile == null)
            {
                throw new ArgumentNullException(nameof(saveFile));
            }

            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            //To sign the xml file
            var xadesService = new XadesService();

            using FileStream inputfile = File.OpenRead(filename);
            SignatureParameters param = GetParameters(certificate, localSignatureMethod);
            SignatureDocument signedDoc = xadesService.Sign(inputfile, param);
            // When Sign returns null, nothing is written and no error is raised.
            signedDoc?.Save(saveFile);
        }

        /// <summary>
        /// Nothing here catches exceptions, so an unreadable file or a signature missing a property
        /// this method reads throws to the caller. DocumentName stays "N/A".
        /// </summary>
        public static VerificationResult VerifySignature(string filename)
        {
            // Pass starts true and is only cleared by a failing signature check, so a file with no
            // signatures keeps Pass true with ShowVerification false.
            var output = new VerificationResult
            {
                Pass = true,                                                   //We should know, maybe, need to check 1 way or another.
                VerificationResults = new List<VerificationDataContainer>(),
                DocumentName = "N/A"
            };

            using var fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            var xadesService = new XadesService();
            IList<SignatureDocument> signatureDocuments = xadesService.Load(fileStream);

            foreach (SignatureDocument doc in signatureDocuments)
            {
                // The signing certificate's raw bytes are parsed again with BouncyCastle so its
                // distinguished names and validity can be read.
                X509Certificate signingCert = new X509CertificateParser().ReadCertificate(doc.XadesSignature.GetSigningCertificate().RawData);
                string signatureMethod = doc.XadesSignature.SignatureMethod;

                // Each name uses the first CN value if there is one, or else the whole
                // distinguished name. CertificateValid comes from IsValidNow, which tests only the
                // certificate's date range and does not affect Pass.
                var item = new VerificationDataContainer
                {
                    CertificateValid = signingCert.IsValidNow,
                    IssuerName = signingCert.IssuerDN.GetValueList(X509Name.CN).Cast<object>().FirstOrDefault()?.ToString() ?? signingCert.IssuerDN.ToString(), //Probably not the best way to manage this...
                    IssuerInfo = GetCertificateNamedValues(signingCert.IssuerDN),
                    SubjectName = signingCert.SubjectDN.GetValueList(X509Name.CN).Cast<object>().FirstOrDefault()?.ToString() ?? signingCert.SubjectDN.ToString(),
                    SubjectInfo = GetCertificateNamedValues(signingCert.SubjectDN),
                    SignatureAlgorithm = signatureMethod,
                    SignatureTime = doc.XadesSignature.XadesObject.QualifyingProperties.SignedProperties.SignedSignatureProperties.SigningTime.ToString("R"),
                    ShowVerification = true
                };

                // Any single failed cryptographic check marks the whole document as failed, but
                // its entry is still added.
                if (!doc.XadesSignature.CheckSignature())
                {
                    output.Pass = false;
                }

                output.VerificationResults.Add(item);
                output.ShowVerification = true;
            }

            return output;
        }

        /// <summary>
        ///     Gets the information about the issuer/subject.
        ///     We return a list of values where we can find.
        ///     The certificate might not have all the information
        /// </summary>
        /// <param name="x509Name">
        ///     The X509 info we're looking up
        /// </param>
        /// <returns>
        ///     A list of name/value pairs, where we could find them.
        ///     The names are short names where known, otherwise the object identifier.
        /// </returns>
        private static List<CertInfoValueContainer> GetCertificateNamedValues(X509Name x509Name)
        {
            //Get a list...
            List<DerObjectIdentifier> identifiers = x509Name.GetOidList().Cast<DerObjectIdentifier>().ToList();
            // Identifiers and values are paired by their position in the name.
            List<string> values = x509Name.GetValueList().Cast<string>().ToList();

            //No need to check as the values might not exist...
            int maxCount = Math.Min(identifiers.Count, values.Count); //Might be miss-matched counts???
            var output = new List<CertInfoValueContainer>();

            for (int i = 0; i < maxCount; i++)
            {
                string name = X509Name.DefaultSymbols[identifiers[i]]?.ToString() ?? identifiers[i].ToString();
                //X509Name.DefaultSymbols[x] -> C = countryName, CN = commonName, L = localityName, O = organizationName, OU = organizationalUnitName, ST = stateOrProvinceName :)
                output.Add(new CertInfoValueContainer
                {
                    Name = name,
                    Value = values[i]
                });
            }

            return output;
        }

        #region INotify

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each call site passes its name explicitly, so the CallerMemberName default is never
        /// used.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
