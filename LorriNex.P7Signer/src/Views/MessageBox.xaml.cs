/*
 * Loads the window's XAML markup into this partial class, supplying the named controls that Show
 * looks up.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.Converters;
using Avalonia.Styling;
using Avalonia.Media.Imaging;
using Avalonia.Interactivity;
using LorriNex.Translations;
using Avalonia.Input;
using Avalonia.Controls.Templates;
using LorriNex.P7Signer.Models;
using LorriNex.P7Signer.ViewModels;

namespace LorriNex.P7Signer.Views {
    partial class MessageBox
    {
        /// <summary>
        /// Called from the constructor, before any FindControl lookup.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
