/*
 * Names the button sets a message box can offer, one value per combination.
 */
namespace LorriNex.XMLSigner.Models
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
