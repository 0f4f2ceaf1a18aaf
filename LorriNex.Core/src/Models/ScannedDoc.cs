namespace LorriNex.Core.Models
{
    /// <summary>
    /// Model for the document scan
    /// </summary>
    public class ScannedDoc
    {
        /// <summary>
        /// Holds the same type and number as IdentificationModel, without the image.
        /// </summary>
        public string identificationType { get; set; }
        public string IdentificationNumber { get; set; }
    }
}
