/*
 * Looks up interface texts for the current UI culture in JSON files embedded in this assembly.
 * Each file is read and parsed at most once, then kept in a lock-guarded cache.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace LorriNex.Translations
{
    /// <summary>
    /// Looks up interface texts in the translation files shipped with this library, one
    /// "&lt;culture&gt;.json" of key/text pairs a language. English is the code's own text; en.json holds the keys
    /// the code gives no English for.
    /// </summary>
    public static class LanguageUtils
    {
        /// <summary>
        /// Maps a culture name to its texts. A null entry records that no resource exists for that
        /// culture, so a failed lookup is not repeated.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> Loaded = new();

        private static IEnumerable<string> ResourceNames => typeof(LanguageUtils).Assembly
            .GetManifestResourceNames().Where(name => name.StartsWith("LorriNex.Translations.") && name.EndsWith(".json"));

        public static string Translated(this string key, string fallback = null)
        {
            var culture = CultureInfo.CurrentUICulture;
            // Tries the full culture name first, then the language alone. For example, "de-AT"
            // tries de-AT.json, then de.json. An English UI finds en.json by its two-letter name.
            foreach (var name in new[] {culture.Name, culture.TwoLetterISOLanguageName})
            {
                if (GetTranslations(name) is { } texts && texts.TryGetValue(key, out var text))
                    return text;
            }

            // When no file has the key, the fallback is returned, or otherwise the key itself.
            return fallback ?? key;
        }

        public static List<CultureInfo> GetSupportedToolsetLanguages()
        {
            var languages = new List<CultureInfo> {new("en")};
            // Takes the part before ".json". For example, "LorriNex.Translations.pt-BR.json"
            // splits into five parts, and [^2] gives "pt-BR". "en" is skipped because it is
            // already first in the list.
            languages.AddRange(ResourceNames.Select(name => name.Split('.')[^2]).Where(name => name != "en")
                .Select(name => new CultureInfo(name)));
            return languages;
        }

        private static Dictionary<string, string> GetTranslations(string cultureName)
        {
            // The lock covers both the lookup and the load, so concurrent callers never parse the
            // same file twice or write to the dictionary at the same time.
            lock (Loaded)
            {
                if (Loaded.TryGetValue(cultureName, out var texts))
                    return texts;
                using var stream = typeof(LanguageUtils).Assembly
                    .GetManifestResourceStream($"LorriNex.Translations.{cultureName}.json");
                texts = stream == null
                    ? null
                    : JsonConvert.DeserializeObject<Dictionary<string, string>>(new StreamReader(stream).ReadToEnd());
                Loaded[cultureName] = texts;
                return texts;
            }
        }
    }
}
