/*
 * Runs a settings dialog bound to a fresh SettingsViewModel. Save closes the window only when the
 * view model reports success, and Cancel closes it without saving. The folder picker stores the
 * chosen local path in DownloadFolderVal only if that directory exists.
 */
using System;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Platform.Storage;
using LorriNex.Core;
using LorriNex.Core.Functions;
using LorriNex.Core.Models;
using LorriNex.Core.Models.Information;
using LorriNex.Home.Core.Functions;
using LorriNex.Home.ViewModels;

namespace LorriNex.Home.Views
{
    public class SettingsWindow : Window
    {
        private SettingsViewModel _viewModel;

        public SettingsWindow()
        {
            this.InitializeComponent();
            _viewModel = new SettingsViewModel();
            DataContext = _viewModel;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.FindControl<Border>("TopBar").PointerPressed += (o, e) => BeginMoveDrag(e);
            this.FindControl<Image>("LogoImage").PointerPressed += (o, e) => BeginMoveDrag(e);
        }
        
        public void Cancel()
        {
            Close();
        }

        public async void SaveSettings()
        {
            // On a false result the window stays open so the user can correct the settings.
            if(await _viewModel.SaveSettings(this))
            {
                Close();
            }
        }

        public async void SelectDownloadsFolder()
        {
            var options = new FolderPickerOpenOptions()
            {
                AllowMultiple = false
            };

            // TryGetLocalPath can return null for a folder without a local path; Directory.Exists
            // below returns false for null, so such a choice is ignored.
            var results = (await StorageProvider.OpenFolderPickerAsync(options)).Select(folder => folder.TryGetLocalPath()).ToArray();
            
            // Cancelling the picker gives an empty array and leaves the current value unchanged.
            if (results == null || results != null && results.Length == 0)
            {
                return;
            }
            if (results != null && System.IO.Directory.Exists(results[0]))
            {
                _viewModel.DownloadFolderVal =
                    results[0];
            }
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
