/*
 * Searches a control's visual tree for the first descendant of type T, optionally requiring a
 * matching Name, and returns null when nothing matches.
 */
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.VisualTree;

namespace LorriNex.Core.Functions
{
    /// <summary>
    /// Class responsible for providing extra UI functionality to the application.
    /// </summary>
    public static class UiExtensions
    {
        /// <summary>
        /// The name is read through Control, so a T that is not a Control never matches a name.
        /// </summary>
        public static T GetVisualDescendant<T>(this Control control, string name)
            where T : class =>
            control.GetVisualDescendants()
                .Where(visual => visual is T)
                .FirstOrDefault(visual => (visual as Control)?.Name == name) as T;

        /// <summary>
        /// Returns the first T in the order that GetVisualDescendants produces.
        /// </summary>
        public static T GetVisualDescendant<T>(this Control control)
            where T : class =>
            control.GetVisualDescendants()
                .Where(visual => visual is T)
                .FirstOrDefault() as T;
    }
}
