/*
 * A user control that loads its XAML markup, makes a new AppLaunchDataContext its binding source,
 * and looks up the "Border" element once. Click passes the assigned ApplicationInformation, which
 * may be null, to SystemFunctions.LaunchAppOrInstall.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using LorriNex.Core.Models.Information;
using LorriNex.Home.Functions;
using LorriNex.Home.ViewModels;

namespace LorriNex.Home.Views.Components;

public class AppLaunchButton : UserControl
{
    public AppLaunchDataContext AppDataContext { get; }

    public Border Border { get; }
        
    public ApplicationInformation? ApplicationInformation { get; set; }

    public AppLaunchButton()
    {
        // This must run before FindControl, because the "Border" element only exists once the
        // markup has been loaded.
        InitializeComponent();
        AppDataContext = new AppLaunchDataContext();
        DataContext = AppDataContext;
        Border = this.FindControl<Border>("Border");
    }

    public async void Click() => 
        await SystemFunctions.LaunchAppOrInstall(ApplicationInformation);

    private void InitializeComponent() => AvaloniaXamlLoader.Load(this);
}
