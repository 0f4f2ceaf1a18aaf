/*
 * Gathers every signature result for one document, along with its overall pass state and file
 * details. The icon flags are worked out from ShowVerification and Pass, so at most one of them is
 * true at a time. Translated captions for the screen sit here too.
 */
using System.Collections.Generic;
using LorriNex.Translations;

namespace LorriNex.P7Signer.Models
{
    public class VerificationResult
    {
        public bool ShowVerification { get; set; }

        /// <summary>
        /// Not initialized here, so it is null until assigned.
        /// </summary>
        public List<VerificationDataContainer> VerificationResults { get; set; }

        public string DocumentName { get; set; }

        public bool Pass { get; set; }

        /// <summary>
        /// When ShowVerification is false, neither icon is shown, whatever Pass holds.
        /// </summary>
        public bool ShowPassIcon => ShowVerification && Pass;

        public bool ShowFailIcon => ShowVerification && !Pass;

        public string PassString => !Pass ? LanguageUtils.Translated("Msg_Invalid", "Invalid") : LanguageUtils.Translated("Msg_Valid", "Valid");

        public string ClickSelectFile => LanguageUtils.Translated("Msg_P7ClickSelectFile", "Click here to select a LorriNex P7S Document to validate the contents");

        public string FileName { get; set; }

        public string OpenSignedFile => LanguageUtils.Translated("Btn_OpenSignedFile", "Open Signed File");

        public string SaveSignedFile => LanguageUtils.Translated("Btn_SaveSignedFile", "Save Signed File");

        public bool FileTypeKnown { get; set; }

        public VerificationResult()
        {
        }
    }
}
