/*
 * Names which button closed a message box: OK, Cancel, Yes or No.
 */
namespace LorriNex.XMLSigner.Models
{
    public enum MessageBoxResult
    {
        Ok,
        Cancel,
        Yes,
        No
    }
}
