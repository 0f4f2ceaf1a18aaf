namespace LorriNex.P7Signer.Models
{
    /// <summary>
    /// The button sets MessageBox.Show offers.
    /// </summary>
    public enum MessageBoxButtons
    {
        Ok,
        OkCancel,
        YesCancel,
        YesNo,
        YesNoCancel,
        Cancel
    }

    /// <summary>
    /// The button the user chose in a MessageBox.
    /// </summary>
    public enum MessageBoxResult
    {
        Ok,
        Cancel,
        Yes,
        No
    }
}
