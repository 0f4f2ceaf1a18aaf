using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace LorriNex.P7Signer.Views.Components
{
    public class HistoryControl : UserControl
    {
        public HistoryControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Loads the paired XAML; its DataContext is the window's MainWindowViewModel.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
