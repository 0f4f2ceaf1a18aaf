namespace LorriNex.Core.Enums
{
    /// <summary>
    /// Members number implicitly from zero, so inserting one before NotApplicable shifts the
    /// numeric value of every later member.
    /// </summary>
    public enum DocumentActions
    {
        /// <summary>
        /// Indicates the application wants to sign the document
        /// </summary>
        Sign,

        /// <summary>
        /// Indicates that the application wants to approve the file
        /// </summary>
        Approve,

        /// <summary>
        /// Indicates that the user is to view the file.
        /// </summary>
        View,

        /// <summary>
        /// Indicates that the application should do nothing with the document
        /// </summary>
        NotApplicable
    }
}
