/*
 * Button sets for Home's dialogs, the same members as P7Signer's.
 */
namespace LorriNex.Home.Models
{
    public enum MessageBoxButtons
    {
        Ok,
        OkCancel,
        YesCancel,
        YesNo,
        YesNoCancel,
        Cancel
    }
}
