/*
 * Collects the overall verification outcome for one document, with one entry per signature found
 * and a flag that gates which status icon shows.
 */
using System.Collections.Generic;
using LorriNex.Translations;

namespace LorriNex.XMLSigner.Models
{
    public class VerificationResult
    {
        //Containers for verification
        public bool ShowVerification { get; set; }
        /// <summary>
        /// Holds one entry per signature found in the loaded file.
        /// </summary>
        public List<VerificationDataContainer> VerificationResults { get; set; }

        //Top-level information
        public string DocumentName { get; set; }
        /// <summary>
        /// Stays true unless a signature check fails, so it only means something once
        /// ShowVerification is set.
        /// </summary>
        public bool Pass { get; set; }
        /// <summary>
        /// Both icon flags are false while ShowVerification is false, so neither icon shows before
        /// a file has been checked or when it had no signatures.
        /// </summary>
        public bool ShowPassIcon => ShowVerification && Pass;
        public bool ShowFailIcon => ShowVerification && !Pass;

        public string PassString => Pass ? LanguageUtils.Translated("Msg_Valid", "Valid") : LanguageUtils.Translated("Msg_Invalid", "Invalid");

        public string ClickSelectFile => LanguageUtils.Translated("Msg_XMLClickSelectFile",
            "Click here to select a LorriNex XaDES Document to validate the contents");
    }
}
