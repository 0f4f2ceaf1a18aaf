/*
 * The button a user chose in a Home dialog.
 */
namespace LorriNex.Home.Models
{
    public enum MessageBoxResult
    {
        Ok,
        Cancel,
        Yes,
        No
    }
}
