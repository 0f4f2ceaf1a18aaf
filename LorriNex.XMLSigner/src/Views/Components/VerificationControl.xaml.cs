/*
 * Lets the user pick one signature of a verification result and see its details. Choosing an item
 * in the selection box makes that item the data context of the info container. Any selection
 * change, and any press on the box, first closes the container's tooltips. SetDataContext swaps in
 * a new result by clearing the selection, setting the result and then selecting the first item.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using LorriNex.XMLSigner.Models;

namespace LorriNex.XMLSigner.Views.Components
{
    /// <summary>
    /// Shows a verification result: a selection box of its signatures and the chosen one's details.
    /// </summary>
    public class VerificationControl : UserControl
    {
        private ComboBox SelectionBox { get; }
        public VerificationInfoContainer VerificationInfoContainer { get; }

        public VerificationControl()
        {
            InitializeComponent();
            SelectionBox = this.FindControl<ComboBox>("VerificationCerts");
            VerificationInfoContainer = this.FindControl<VerificationInfoContainer>("InfoContainer");

            SelectionBox.SelectionChanged += (sender, args) =>
            {
                VerificationInfoContainer.HideTooltips();
                // If nothing is selected, or the item is not a VerificationDataContainer, the
                // container gets a null data context.
                VerificationInfoContainer.DataContext =
                    SelectionBox.SelectedItem as VerificationDataContainer;
            };
            SelectionBox.PointerPressed += (_, __) => { VerificationInfoContainer.HideTooltips(); };

            DataContext = new VerificationResult();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public void SetDataContext(VerificationResult verificationResult)
        {
            SelectionBox.SelectedItem = null;
            VerificationInfoContainer.HideTooltips();
            DataContext = verificationResult;
            SelectionBox.SelectedIndex = 0;
        }
    }
}
