using Avalonia.Media.Imaging;

namespace LorriNex.Core.Models
{
    /// <summary>
    /// Model for the document scan
    /// </summary>
    public class IdentificationModel
    {
        public string IdentificationType { get; set; }
        public string IdentificationNumber { get; set; }
        /// <summary>
        /// Unlike ScannedDoc, this model also carries the image itself.
        /// </summary>
        public Bitmap IdentificationBitmap { get; set; }
    }
}
