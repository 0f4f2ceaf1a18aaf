/*
 * The constructor only loads the matching XAML markup; the control adds no behavior.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace LorriNex.Home.Views.Components;

public class CustomNotificationView : UserControl
{
    public CustomNotificationView() => InitializeComponent();
    private void InitializeComponent() => AvaloniaXamlLoader.Load(this);
}
