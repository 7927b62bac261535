using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace IXRIRIX.Common.Localization
{
    /// <summary>A language by its ISO 639-1 code ("en", "de" ...).</summary>
    public sealed class Language : IEquatable<Language>
    {
        public Language(string code, string name = null)
        {
            Code = (code ?? "en").ToLowerInvariant();
            Name = name ?? Code;
        }

        public string Code { get; }
        public string Name { get; }

        public static Language Default { get; } = new Language("en", "English");

        /// <summary>The language of the user interface of the system.</summary>
        public static Language System => new Language(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, CultureInfo.CurrentUICulture.EnglishName);

        public bool Equals(Language other) => other != null && other.Code == Code;
        public override bool Equals(object obj) => Equals(obj as Language);
        public override int GetHashCode() => Code.GetHashCode();
        public override string ToString() => Code;
    }

    public enum TranslatorKind
    {
        Default,
        Accelerator,
    }

    public interface ITranslation
    {
        /// <summary>
        /// Translates <paramref name="inputStr"/> in place and fills its placeholders ("&lt;1&gt;" is
        /// the first value). Returns false when there is no translation (placeholders are filled
        /// anyway).
        /// </summary>
        bool Translate(ref string inputStr, bool noCache, params object[] values);
    }

    public interface ITranslationProvider
    {
        ITranslation GetTranslator(Language lang, TranslatorKind translatorKind);
    }

    /// <summary>
    /// The translator of the user's language. The language is the "Language" preference, else the
    /// system's.
    /// </summary>
    public static class Translator
    {
        public const string LanguagePreference = "Language";

        private static ITranslationProvider _provider;
        private static ITranslation _default;
        private static Language _defaultLanguage;

        public static void Initialize(ITranslationProvider provider)
        {
            _provider = provider;
            _default = null;
        }

        public static ITranslationProvider Provider => _provider;

        public static Language CurrentLanguage
        {
            get
            {
                var code = Preferences.Preferences.Default?.GetString(LanguagePreference);
                return string.IsNullOrEmpty(code) ? Platform.Platform.Current?.Language ?? Language.System : new Language(code);
            }
        }

        /// <summary>The translator of <see cref="CurrentLanguage"/> (made anew when it changes).</summary>
        public static ITranslation Default
        {
            get
            {
                var language = CurrentLanguage;
                if (_default == null || !language.Equals(_defaultLanguage))
                {
                    _default = _provider?.GetTranslator(language, TranslatorKind.Default) ?? new PassThroughTranslation();
                    _defaultLanguage = language;
                }
                return _default;
            }
        }

        public static string TranslateText(string text, params object[] values)
        {
            if (text == null) return null;
            var s = text;
            Default.Translate(ref s, false, values);
            return s;
        }

        private static readonly Regex Placeholder = new Regex("<(\\d+)>");

        /// <summary>
        /// Fills "&lt;n&gt;" placeholders: 1-based ("&lt;1&gt;" is the first value) unless the text
        /// uses "&lt;0&gt;", then 0-based. Placeholders without a value stay.
        /// </summary>
        public static string FillPlaceholders(string text, object[] values)
        {
            if (text == null || values == null || values.Length == 0) return text;
            var offset = text.Contains("<0>") ? 0 : 1;
            return Placeholder.Replace(text, m =>
            {
                var i = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) - offset;
                return i >= 0 && i < values.Length ? Convert.ToString(values[i], CultureInfo.CurrentCulture) : m.Value;
            });
        }

        private class PassThroughTranslation : ITranslation
        {
            public bool Translate(ref string inputStr, bool noCache, params object[] values)
            {
                inputStr = FillPlaceholders(inputStr, values);
                return false;
            }
        }
    }

    /// <summary>
    /// A text translated when it is turned into a string.
    /// </summary>
    public sealed class TranslatedString
    {
        private readonly object[] _values;

        public TranslatedString(string text, params object[] values)
        {
            Text = text;
            _values = values ?? new object[0];
        }

        public string Text { get; }

        public override string ToString() => Translator.TranslateText(Text, _values);

        public static explicit operator TranslatedString(string text) => new TranslatedString(text);

        public static implicit operator string(TranslatedString s) => s?.ToString();
    }
}
