namespace LorriNex.Core.Enums
{
    /// <summary>
    /// Values are set explicitly, so the numbers stay fixed if members are reordered. Custom is
    /// zero, which is also the default of an unset field of this type. Give a new font a fresh
    /// number rather than reusing one.
    /// </summary>
    public enum SignatureImageTypes
    {
        /// <summary>
        /// Indicates the signature image is a custom image produced by user
        /// </summary>
        Custom = 0,

        /// <summary>
        /// Indicates the signature image is drawn with Calibri font
        /// </summary>
        Calibri = 1,

        /// <summary>
        /// Indicates the signature image is drawn with AR_Decode font
        /// </summary>
        AR_DECODE = 2,

        /// <summary>
        /// Indicates the signature image is drawn with Bradley_Hand_ITC font
        /// </summary>
        Bradley_Hand_ITC = 3,

        /// <summary>
        /// Indicates the signature image is drawn with Harrington font
        /// </summary>
        Harrington = 4,

        /// <summary>
        /// Indicates the signature image is drawn with Alisandra_Demo font
        /// </summary>
        Alisandra_Demo = 5,

        /// <summary>
        /// Indicates the signature image is drawn with Brush_Script_MT font
        /// </summary>
        Brush_Script_MT = 6,

        /// <summary>
        /// Indicates the signature image is drawn with Lucida_Calligraphy font
        /// </summary>
        Lucida_Calligraphy = 7,

        /// <summary>
        /// Indicates the signature image is drawn with Lucida_Handwriting font
        /// </summary>
        Lucida_Handwriting = 8
    }
}
