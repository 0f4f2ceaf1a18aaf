/*
 * Holds one signing attempt's record: the file name, the signing time and whether signing
 * succeeded.
 */
using System;
using LorriNex.Translations;

namespace LorriNex.P7Signer.Models
{
    public class HistoryEntry
    {
        public string SignedFileName { get; set; }

        public DateTime SignedDate { get; set; }

        /// <summary>
        /// The "R" format gives an RFC 1123 string, which labels the time as GMT without converting
        /// a local value.
        /// </summary>
        public string SignedDateString => SignedDate.ToString("R");

        public bool Success { get; set; }
    }
}
