using Avalonia.Controls;
using Avalonia.Controls.Templates;
using System;
using LorriNex.Translations;

namespace LorriNex.Home
{
    public class ViewLocator : IDataTemplate
    {
        public bool SupportsRecycling => false;

        public Control? Build(object? data)
        {
            var fullName = data.GetType().FullName;
            if (fullName == null)
            {
                return new TextBlock { Text = "Not Found" };
            }

            // The replace applies to the namespace too, e.g.
            // LorriNex.Home.ViewModels.PendingViewModel becomes LorriNex.Home.Views.PendingView.
            // Type.GetType without an assembly name searches only this assembly and the core
            // library.
            var name = fullName.Replace("ViewModel", "View");
            var type = Type.GetType(name);

            if (type != null)
            {
                // The view needs a public parameterless constructor.
                return (Control)Activator.CreateInstance(type)!;
            }
            else
            {
                return new TextBlock { Text = "Not Found: " + name };
            }
        }

        /// <summary>
        /// Only BaseTranslatedViewModel instances are routed through this locator.
        /// </summary>
        public bool Match(object data) => data is BaseTranslatedViewModel;
    }
}
