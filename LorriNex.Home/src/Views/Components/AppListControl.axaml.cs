/*
 * Code-behind whose constructor only loads the control's matching XAML markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace LorriNex.Home.Views.Components;

public class AppListControl : UserControl
{
    public AppListControl() => InitializeComponent();
    private void InitializeComponent() => AvaloniaXamlLoader.Load(this);
}
