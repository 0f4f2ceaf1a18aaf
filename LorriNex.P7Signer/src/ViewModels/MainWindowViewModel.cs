/*
 * Signs the chosen files as CMS/PKCS#7 .p7s files with a certificate from the current user's
 * store, keeps a persisted history of signed files, and checks existing signature files.
 * GenerateSignatures looks up the certificate by CertSerial and sends each file through
 * GenerateSignature and SignData. SignData builds the signature and adds an RFC 3161 timestamp
 * through AddTimeStamp. Each successful file is added to the history queue, whose change handler
 * writes the whole queue to disk under an async lock. VerifySignature parses a signature file,
 * gathers the certificate details for each signer, and clears Pass when any signer fails
 * cryptographic verification or IsTrusted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Threading;
using DynamicData;
using Nito.AsyncEx;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;
using LorriNex.Core.Functions;
using LorriNex.Core.Models;
using LorriNex.LocalCertificate.CertStuff;
using LorriNex.P7Signer.Models;
using LorriNex.Translations;
using X509Extensions = LorriNex.LocalCertificate.CertStuff.X509Extensions;
using HashAlgorithm = LorriNex.LocalCertificate.CertStuff.HashAlgorithm;
using ContentInfo = System.Security.Cryptography.Pkcs.ContentInfo;
using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;
using AttributeTable = Org.BouncyCastle.Asn1.Cms.AttributeTable;
using Sentry;


namespace LorriNex.P7Signer.ViewModels
{
    public class MainWindowViewModel: ViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Certificates for the picker, filled by GetCerts; a name longer than 46 characters is
        /// shortened for display.
        /// </summary>
        private ObservableCollection<CertReturn> _availableCerts;
        private string _certSerial;
        private ObservableCollection<string> _files;
        private string _saveDir;
        private HashAlgorithm _hashAlgorithm = HashAlgorithm.SHA256;
        /// <summary>
        /// Signing history; its change handler both refreshes the bound list and queues a disk
        /// write.
        /// </summary>
        private FixedSizedQueue<HistoryEntry> _historyList;
        /// <summary>
        /// Serialises the history writes started from thread-pool callbacks in UpdateHistory.
        /// </summary>
        private readonly AsyncLock _historyLock = new AsyncLock();

        private string HistoryLocation
        {
            // The p7data part is passed through NormaliseDirectoryInfo before the file name is
            // appended.
            get { return (CommonVars.DataDir + "/p7data").NormaliseDirectoryInfo() + "/history.json";
            }
        }

        #region Language Variables

        /// <summary>
        /// Each label is looked up on every read by translation key, with the English text as the
        /// fallback.
        /// </summary>
        public string SelectFile => LanguageUtils.Translated("Btn_SelectFiles", "Select Files");
        public string SelectedFiles => LanguageUtils.Translated("Msg_SelectedFiles", "Selected Files");
        public string OutputFolder => LanguageUtils.Translated("Msg_OutputFolder", "Output Folder");
        public string SelectCert => LanguageUtils.Translated("btn_selectCert", "Select Certificate");
        public string HashAlgo => LanguageUtils.Translated("Msg_HashAlgorithm", "Hash Algorithm");
        public string Sign => LanguageUtils.Translated("Btn_SignDocuments", "Sign Documents");
        public string ClickToRemove => LanguageUtils.Translated("Msg_ClickToRemove", "Click to remove");

        #endregion

        
        public MainWindowViewModel()
        {
            _files = new ObservableCollection<string>();
            // Adding or removing a file also re-raises IsFileSelected, so whatever binds to it
            // follows the list's length.
            _files.CollectionChanged += (_, _) => { OnPropertyChanged(nameof(Files)); OnPropertyChanged(nameof(IsFileSelected)); };
            _availableCerts = new ObservableCollection<CertReturn>();
            _availableCerts.CollectionChanged += (_, _) => OnPropertyChanged(nameof(AvailableCerts));
            LoadHistory();
        }

        private void LoadHistory()
        {
            var history = new List<HistoryEntry>();
            // A missing file, unreadable JSON or a literal null all end up as an empty history,
            // because the catch keeps the empty list and ?.Count covers null.
            if (File.Exists(HistoryLocation))
            {
                try
                {
                    var jsonString = File.ReadAllText(HistoryLocation);
                    history = Newtonsoft.Json.JsonConvert.DeserializeObject<List<HistoryEntry>>(jsonString);
                }catch {}
            }
            // Both branches pass a size of 200; the loaded entries seed the queue only when at
            // least one was read.
            _historyList = history?.Count > 0 ? new FixedSizedQueue<HistoryEntry>(history, 200) : new FixedSizedQueue<HistoryEntry>(200);
            _historyList.CollectionChanged += (_, _) =>
            {
                OnPropertyChanged(nameof(HistoryList));
                // Every change queues its own write; the lock in UpdateHistory makes them run one
                // after another, and each write serialises the queue as it is at that moment.
                ThreadPool.QueueUserWorkItem(UpdateHistory);
            };
            // The file is read at once, so the queue is there before the view reads it or signing adds to it.
            OnPropertyChanged(nameof(HistoryList));
        }

        /// <summary>
        /// async void on the thread pool: every exception is swallowed, so a failed history write
        /// never reaches the caller or ends the process.
        /// </summary>
        private async void UpdateHistory(object state)
        {
            try
            {
                // One write at a time: each moves the file aside and writes the whole queue.
                using var historyLock = await _historyLock.LockAsync();
                Directory.CreateDirectory(CommonVars.DataDir+"/p7data");
                if (File.Exists(HistoryLocation))
                {
                    // The previous history is moved to history.json.bak, replacing any older
                    // backup, before the new file is written.
                    File.Move(HistoryLocation, HistoryLocation+".bak", true);
                }

                await File.WriteAllTextAsync(HistoryLocation, Newtonsoft.Json.JsonConvert.SerializeObject(_historyList));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Signing needs all of these: a certificate serial, at least one file, and an output
        /// folder that exists. With two files and a cert but SaveDir pointing at a deleted folder,
        /// this is false.
        /// </summary>
        public bool IsFileSelected => !string.IsNullOrWhiteSpace(_certSerial) && Files.Count > 0 &&
                                      !string.IsNullOrWhiteSpace(_saveDir) && Directory.Exists(_saveDir);

        public ObservableCollection<string> Files
        {
            get => _files;
            set { _files = value; OnPropertyChanged(nameof(Files)); OnPropertyChanged(nameof(IsFileSelected));}
        }

        public string CertSerial
        {
            get => _certSerial;
            set { _certSerial = value; OnPropertyChanged(nameof(CertSerial)); OnPropertyChanged(nameof(IsFileSelected));}
        }

        public string SaveDir
        {
            get => _saveDir;
            set { _saveDir = value; OnPropertyChanged(nameof(SaveDir)); OnPropertyChanged(nameof(IsFileSelected));}
        }

        public HashAlgorithm HashAlgorithm
        {
            get => _hashAlgorithm;
            set { _hashAlgorithm = value; OnPropertyChanged(nameof(HashAlgorithm)); }
        }

        public ObservableCollection<CertReturn> AvailableCerts
        {
            get => _availableCerts;
            set { _availableCerts = value; OnPropertyChanged(nameof(AvailableCerts)); }
        }

        public List<HistoryEntry> HistoryList
        {
            get
            {
                // Returns a reversed copy of the queue's enumeration order; the view gets a new
                // list on each read and cannot change the queue.
                var list = _historyList.ToList();
                list.Reverse();
                return list;
            }
        }

        /// <summary>
        /// onError is passed straight to UsbKeyUtilities.ListCerts.
        /// </summary>
        public void GetCerts(Action<string> onError)
        {
            var certs = UsbKeyUtilities.ListCerts(onError);
            // The setter raises AvailableCerts once, then the certificates are added to the new
            // collection.
            AvailableCerts = new ObservableCollection<CertReturn>();
            foreach (var cert in certs)
            {
                // A 50-character name becomes its first 44 characters plus "...", 47 in all; names
                // of 46 characters or fewer are kept whole.
                if (cert.CertName.Length > 46)
                {
                    AvailableCerts.Add(new CertReturn()
                    {
                        CertName = cert.CertName.Substring(0, 44) + "...", DataB64 = cert.DataB64,
                        SerialNumber = cert.SerialNumber
                    });
                }
                else
                {
                    AvailableCerts.Add(cert);
                }
            }
        }

        /// <summary>
        /// Files are signed one at a time in list order. On the first exception the loop stops,
        /// only the files already signed are removed, and false is returned. With three files where
        /// the second fails, the first is removed and the other two stay.
        /// </summary>
        public async Task<bool> GenerateSignatures()
        {
            List<string> signedFiles = new List<string>();
            try
            {
                using var x509Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                x509Store.Open(OpenFlags.OpenExistingOnly);
                // The store is searched by the serial number the user selected; the third argument
                // false means certificates are not filtered by validity.
                var certCollection = x509Store.Certificates.Find(X509FindType.FindBySerialNumber, _certSerial, false);
                // Indexing an empty result throws, which the catch turns into false with no file
                // removed.
                using var x509Cert = certCollection[0];
                foreach (var file in Files)
                {
                    await GenerateSignature(file, x509Cert);
                    signedFiles.Add(file);
                }

                x509Store.Close();
            }
            catch (Exception e)
            {
                Files.RemoveMany(signedFiles);
                return false;
            }
            Files.RemoveMany(signedFiles);
            return true;
        }

        private async Task GenerateSignature(string filename, X509Certificate2 certificate)
        {
            var documentBytes = await File.ReadAllBytesAsync(filename);
            // For SaveDir "C:/out" and the file "/docs/a.pdf" this gives "C:/out/a.pdf.p7s", which
            // is then passed through GetAvailableFileName before it is written.
            var signedFileName = _saveDir + "/" + filename.RemoveDirectoryInfo() + ".p7s";
            signedFileName = signedFileName.GetAvailableFileName();
            var signedBytes = SignData(documentBytes, certificate, _hashAlgorithm);
            await File.WriteAllBytesAsync(signedFileName, signedBytes);
            // Only successful signings are recorded here; this Enqueue fires the history change
            // handler, which saves the file.
            _historyList.Enqueue(new HistoryEntry(){SignedFileName = signedFileName, SignedDate = DateTime.Now, Success = true});
        }

        /// <summary>
        /// Each supported enum value maps to two forms of the same hash: a HashAlgorithmName for
        /// the timestamp request and an OID for the CMS digest. An unknown value throws before the
        /// null checks.
        /// </summary>
        private static byte[] SignData(byte[] data, X509Certificate2 certificate, HashAlgorithm algorithm)
        {
            HashAlgorithmName hashAlgorithmName;
            Oid hashOid;
            switch (algorithm)
            {
                case HashAlgorithm.SHA1:
                    hashAlgorithmName = HashAlgorithmName.SHA1;
                    hashOid = Oid.FromOidValue(OidHelper.Sha1, OidGroup.All);
                    break;
                case HashAlgorithm.SHA256:
                    hashAlgorithmName = HashAlgorithmName.SHA256;
                    hashOid = Oid.FromOidValue(OidHelper.Sha256, OidGroup.All);
                    break;
                case HashAlgorithm.SHA384:
                    hashAlgorithmName = HashAlgorithmName.SHA384;
                    hashOid = Oid.FromOidValue(OidHelper.Sha384, OidGroup.All);
                    break;
                case HashAlgorithm.SHA512:
                    hashAlgorithmName = HashAlgorithmName.SHA512;
                    hashOid = Oid.FromOidValue(OidHelper.Sha512, OidGroup.All);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(algorithm), algorithm, null);
            }

            if (data == null)
                throw new ArgumentNullException(nameof(data));
            if (certificate == null)
                throw new ArgumentNullException(nameof(certificate));

            // The ContentInfo constructor leaves the signature attached, so the document bytes are
            // embedded in the output and can be extracted later.
            var signedCMS = new SignedCms(new ContentInfo(data));
            var cmsSigner = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, certificate)
            {
                IncludeOption = X509IncludeOption.WholeChain,
                DigestAlgorithm = hashOid
            };
            // A signed attribute, so the time is covered by the signature; VerifySignature reads
            // it back under the signing-time OID.
            cmsSigner.SignedAttributes.Add(new Pkcs9SigningTime(DateTime.Now)); 
            // silent is false, so the platform may prompt the user, for example for a key PIN,
            // while signing.
            signedCMS.ComputeSignature(cmsSigner, false);
            var tsaServerUrl = X509Extensions.GetTsaUrl(certificate) ?? "http://adobe-timestamp.globalsign.com/tsa/YOUR_TSA_ACCESS_ID";
            if (tsaServerUrl == null)
                return signedCMS.Encode();
            // The request is built from the signature value of the first and only signer;
            // requestSignerCertificates asks the TSA to include its certificate in the token.
            var timestampRequest = Rfc3161TimestampRequest.CreateFromSignerInfo(signedCMS.SignerInfos[0], hashAlgorithmName, requestSignerCertificates: true);
            var requestBytes = timestampRequest.Encode();
            var request = WebRequest.CreateHttp(tsaServerUrl);
            request.Method = "POST";
            // application/timestamp-query is the RFC 3161 media type for an HTTP timestamp
            // request.
            request.ContentType = "application/timestamp-query";
            request.ContentLength = requestBytes.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(requestBytes,0,requestBytes.Length);
            }

            byte[] responseBytes;
            using (var responseStream = request.GetResponse().GetResponseStream())
            {
                responseBytes = responseStream.ReadAsBytes();
            }

            // ProcessResponse checks that the response matches this request and throws if it does
            // not; its token is discarded, and the same bytes are parsed again with BouncyCastle.
            timestampRequest.ProcessResponse(responseBytes, out _);
            var timestampResponse  = new TimeStampResponse(responseBytes);
            // The .NET signature is re-parsed as BouncyCastle CmsSignedData, because AddTimeStamp
            // uses its API to replace the unsigned attributes.
            var signedData = new CmsSignedData(signedCMS.Encode());
            return AddTimeStamp(signedData, timestampResponse.TimeStampToken).GetEncoded();
        }

        /// <summary>
        /// Attaches the timestamp token to the first signer as an unsigned attribute, so the signed
        /// attributes and the signature value stay unchanged.
        /// </summary>
        private static CmsSignedData AddTimeStamp(CmsSignedData signedData, TimeStampToken timestampToken)
        {
            var signers = new List<SignerInformation>(signedData.GetSignerInfos().GetSigners().Cast<SignerInformation>());
            var first = signers[0];

            // Now we have the signature, add a timestamp counter-signature.
            var derTst = new DerSet(new Asn1InputStream(timestampToken.GetEncoded()).ReadObject());
            var tstAttribute = new Attribute(new DerObjectIdentifier(OidHelper.SmimeTimestampToken), derTst);
            var derEncodableVector = new Asn1EncodableVector { tstAttribute };
            var attributeTable = new AttributeTable(derEncodableVector);
            // ReplaceUnsignedAttributes swaps in the whole table, so the token becomes the
            // signer's only unsigned attribute.
            first = SignerInformation.ReplaceUnsignedAttributes(first, attributeTable);

            // Finally, replace the first signerinfo with an updated one containing the time-stamp counter-signature.
            signers.Clear();
            // The data from SignData has a single signer, so the new store holds just that updated
            // signer.
            signers.Add(first);
            var signerStore = new SignerInformationStore(signers);
            return CmsSignedData.ReplaceSigners(signedData, signerStore);
        }


        /// <summary>
        /// Pass starts true and any failing signer clears it. A signer with no matching certificate
        /// is skipped and not listed, and ShowVerification is set only once a signer's details are
        /// added.
        /// </summary>
        public VerificationResult VerifySignature(string filename)
        {
            var outcome = new VerificationResult() {Pass = true, VerificationResults = new List<VerificationDataContainer>(),
                FileName = filename, DocumentName = "N/A", FileTypeKnown = false };
            // "/x/report.pdf.p7s" gives "report.pdf", split into two parts, so FileTypeKnown is
            // true; "notes.p7s" gives one part and false. An empty name leaves DocumentName as
            // "N/A".
            var docName = filename.RemoveDirectoryInfo().Replace(".p7s", "").Replace(".p7m","");
            var splitName = docName.Split(".");
            if (!splitName[^1].IsNullOrEmpty())
            {
                outcome.DocumentName = docName;
                outcome.FileTypeKnown = splitName.Length > 1;
            }
            var signedData = new CmsSignedData(File.ReadAllBytes(filename));
            IX509Store x509Certs = signedData.GetCertificates("Collection");
            foreach (SignerInformation signer in signedData.GetSignerInfos().GetSigners())
            {
                if (signer == null)
                {
                    outcome.Pass = false;
                    continue;
                }

                // The signer's certificate is looked up only among the certificates embedded in
                // the file.
                var certEnumerator = x509Certs.GetMatches(signer.SignerID).GetEnumerator();
                certEnumerator.MoveNext();
                var certificate = certEnumerator.Current as Org.BouncyCastle.X509.X509Certificate;
                if (certificate == null)
                {
                    outcome.Pass = false;
                    continue;
                }

                // Some magic to convert the date time.
                var signingTime = signer.SignedAttributes?[new DerObjectIdentifier(OidHelper.SigningTime)]?.AttrValues.ToString() ?? "N/A";
                try
                {
                    signingTime = new DerUtcTime(signingTime.StripSpecificChars("[]")).ToDateTime().ToString("R");
                }
                catch (Exception) { }

                // Data container for the current certificate.
                var dataContainer = new VerificationDataContainer()
                {
                    CertificateValid = certificate.IsValidNow,
                    IssuerName = certificate.IssuerDN.GetValueList(X509Name.CN)[0]?.ToString() ??
                                 certificate.IssuerDN.ToString(),
                    IssuerInfo = GetCertificateNamedValues(certificate.IssuerDN),
                    SubjectName = certificate.SubjectDN.GetValueList(X509Name.CN)[0]?.ToString() ??
                                  certificate.SubjectDN.ToString(),
                    SubjectInfo = GetCertificateNamedValues(certificate.SubjectDN),
                    SignatureAlgorithm =  DigestAlgorithms.GetDigest(signer.DigestAlgorithmID.Algorithm.Id),
                    SignatureTime = signingTime,
                    TimeStampServer = "N/A",
                    ShowVerification = true,
                };

                try
                {
                    // When a timestamp token is present, its TSA name and its generation time
                    // replace the values above, so the TSA's time wins over the signer's own
                    // claim.
                    var encodedTimestampToken = signer.UnsignedAttributes[new DerObjectIdentifier(OidHelper.SmimeTimestampToken)].AttrValues.ToArray()[0].GetEncoded();
                    if (encodedTimestampToken != null)
                    {
                        var timestampToken = new TimeStampToken(new CmsSignedData(encodedTimestampToken));
                        dataContainer.TimeStampServer = timestampToken.SignerID.Issuer.GetValueList(X509Name.CN)[0]?.ToString() ?? "Unknown";
                        dataContainer.SignatureTime = timestampToken.TimeStampInfo.GenTime.ToString("R");
                    }
                }
                // Timestamp token probably wasn't present.
                catch (NullReferenceException) { }
                
                
                try
                {
                    // Both checks must hold: the signature matches the content and certificate,
                    // and the certificate passes IsTrusted.
                    if (!signer.Verify(certificate) || !IsTrusted(certificate, x509Certs))
                        outcome.Pass = false;
                }
                // Content that no longer matches its signed digest throws rather than returning false.
                catch (CmsException) { outcome.Pass = false; }

                outcome.VerificationResults.Add(dataContainer);
                outcome.ShowVerification = true;

            }

            return outcome;
        }
        
        /// <summary>
        /// The signing certificate is trusted when it chains to a root the system trusts (the file's own
        /// certificates may supply the rest of the chain), or when it is one of the user's own certificates
        /// in the CurrentUser\My store, which signing uses. Its dates are left to CertificateValid, so a
        /// time-stamped signature stays valid after its certificate expires.
        /// </summary>
        private static bool IsTrusted(Org.BouncyCastle.X509.X509Certificate certificate, IX509Store x509Certs)
        {
            using var x509Cert = X509CertificateLoader.LoadCertificate(certificate.GetEncoded());
            using var chain = new X509Chain();
            // Revocation is not checked, so building the chain needs no CRL or OCSP access.
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreNotTimeValid;
            // GetMatches(null) yields every certificate in the file, so the chain can be completed
            // from them.
            foreach (Org.BouncyCastle.X509.X509Certificate embedded in x509Certs.GetMatches(null))
                chain.ChainPolicy.ExtraStore.Add(X509CertificateLoader.LoadCertificate(embedded.GetEncoded()));
            if (chain.Build(x509Cert))
                return true;

            // Fallback when no chain builds: the exact certificate, matched by thumbprint, must be
            // in the current user's personal store.
            using var x509Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            x509Store.Open(OpenFlags.ReadOnly);
            return x509Store.Certificates.Find(X509FindType.FindByThumbprint, x509Cert.Thumbprint, false).Count > 0;
        }

        /// <summary>
        /// Pairs the name's OIDs with its values by position, up to the shorter list. "CN=Example,
        /// O=Org" gives CN=Example and O=Org, and an OID with no short symbol is shown as its
        /// dotted form.
        /// </summary>
        private static List<CertInfoValueContainer> GetCertificateNamedValues(X509Name x509Name)
        {
            var keys = new List<DerObjectIdentifier>(x509Name.GetOidList().Cast<DerObjectIdentifier>());
            var values = new List<string>(x509Name.GetValueList().Cast<string>());
            var minLength = Math.Min(keys.Count, values.Count);
            var namedValues = new List<CertInfoValueContainer>();
            for (var i = 0; i < minLength; i++)
            {
                var name = X509Name.DefaultSymbols[keys[i]]?.ToString() ?? keys[i].ToString();
                namedValues.Add(new CertInfoValueContainer(){Name = name, Value = values[i] });
            }

            return namedValues;
        }
        

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every caller here passes nameof explicitly; CallerMemberName only fills the name when it
        /// is left out.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
