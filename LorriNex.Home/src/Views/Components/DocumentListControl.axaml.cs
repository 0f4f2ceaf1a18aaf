/*
 * A user control that loads its XAML markup and binds to the MainWindowViewModel returned by
 * Bootstrapper.Resolve. CreateItemTemplate builds a control template in code for ContentControl
 * items. The template is a single transparent, borderless ContentPresenter. Its content, content
 * template, padding, foreground and alignments all follow the templated control's own properties.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using LorriNex.Core.Functions;
using LorriNex.Home.ViewModels;

namespace LorriNex.Home.Views.Components;

public class DocumentListControl : UserControl
{
    public DocumentListControl()
    {
        InitializeComponent();
        DataContext = Bootstrapper.Resolve<MainWindowViewModel>();
    }

    private void InitializeComponent() => 
        AvaloniaXamlLoader.Load(this);

    internal static IControlTemplate CreateItemTemplate() =>
        new FuncControlTemplate<ContentControl>((_, scope) =>
        {
            var presenter = new ContentPresenter
            {
                Name = "PART_ContentPresenter",
                Background = Brushes.Transparent,
                BorderBrush = Brushes.Transparent,
                BorderThickness = new Thickness(0)
            };
            // The presenter is registered under the standard part name in the template's name
            // scope. This lets the templated control find it as its content presenter, and lookups
            // by that name would fail without it.
            scope.Register("PART_ContentPresenter", presenter);

            presenter.Bind(ContentPresenter.ContentTemplateProperty, new TemplateBinding(ContentControl.ContentTemplateProperty));
            presenter.Bind(ContentPresenter.ContentProperty, new TemplateBinding(ContentControl.ContentProperty));
            presenter.Bind(ContentPresenter.PaddingProperty, new TemplateBinding(TemplatedControl.PaddingProperty));
            // Foreground is set through TextBlock's inheritable property, so text inside the
            // presented content takes the control's foreground.
            presenter.Bind(TextBlock.ForegroundProperty, new TemplateBinding(TemplatedControl.ForegroundProperty));
            presenter.Bind(ContentPresenter.HorizontalContentAlignmentProperty, new TemplateBinding(ContentControl.HorizontalContentAlignmentProperty));
            presenter.Bind(ContentPresenter.VerticalContentAlignmentProperty, new TemplateBinding(ContentControl.VerticalContentAlignmentProperty));

            return presenter;
        });
}
