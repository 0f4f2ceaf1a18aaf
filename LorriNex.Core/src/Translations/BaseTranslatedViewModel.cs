using ReactiveUI;

namespace LorriNex.Translations
{
    /// <summary>
    /// Base of the view models whose texts come from LanguageUtils.
    /// </summary>
    public class BaseTranslatedViewModel : ReactiveObject
    {
    }
}
