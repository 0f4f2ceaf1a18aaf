/*
 * Avalonia user control that builds its visual content at construction by loading its paired XAML
 * markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace LorriNex.P7Signer.Views.Components
{
    public class SigningControl : UserControl
    {
        public SigningControl()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
