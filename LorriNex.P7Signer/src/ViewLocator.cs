using Avalonia.Controls;
using Avalonia.Controls.Templates;
using System;
using LorriNex.P7Signer.ViewModels;

namespace LorriNex.P7Signer
{
    /// <summary>
    /// Finds the view for a view model by name, e.g. ViewModels.MainWindowViewModel becomes
    /// Views.MainWindowView (Home's locator for this app's view models).
    /// </summary>
    public class ViewLocator : IDataTemplate
    {
        public Control Build(object data)
        {
            var name = data.GetType().FullName!.Replace("ViewModel", "View");
            var type = Type.GetType(name);

            return type != null
                ? (Control)Activator.CreateInstance(type)!
                : new TextBlock { Text = "Not Found: " + name };
        }

        public bool Match(object data) => data is ViewModelBase;
    }
}
