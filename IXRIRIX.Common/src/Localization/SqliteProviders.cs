using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;
using Mono.Data.Sqlite;

namespace UC.Localization
{
    /// <summary>
    /// Resolves and opens the read-only SQLite files behind the providers below.
    /// </summary>
    internal static class SqliteFile
    {
        /// <summary>
        /// The database at <paramref name="path"/>; when there is none (not installed to the data
        /// folder), the copy shipped beside the program.
        /// </summary>
        public static string Locate(string path)
        {
            if (!string.IsNullOrEmpty(path) && File.Exists(path)) return path;
            // Only the file name is kept: a missing "C:\Data\Languages.db" is looked for as
            // BaseDirectory\Languages.db. A null or empty path falls through to returning `path`.
            var beside = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(path ?? string.Empty));
            // A path that is missing in both places is still returned, so Open reports that file
            // when it fails.
            return File.Exists(beside) ? beside : path;
        }

        public static SqliteConnection Open(string path)
        {
            // FailIfMissing makes a missing file an error instead of silently creating an empty
            // database.
            var c = new SqliteConnection("Data Source=" + path + ";Read Only=True;FailIfMissing=True");
            c.Open();
            return c;
        }
    }

    /// <summary>
    /// Translations from Languages.db: table Translations(Language, Source, Target).
    /// </summary>
    public class SqliteTranslatorProvider : ITranslationProvider
    {
        private readonly string _path;

        public SqliteTranslatorProvider(string path)
        {
            _path = SqliteFile.Locate(path);
        }

        /// <summary>
        /// Null means Language.Default. Each call returns a new object with its own cache.
        /// </summary>
        public ITranslation GetTranslator(Language lang, TranslatorKind translatorKind) => new SqliteTranslation(_path, lang ?? Language.Default);

        /// <summary>The languages the database holds.</summary>
        public Language[] GetLanguages()
        {
            // Unlike Translate, database errors here reach the caller.
            var list = new List<Language>();
            using (var c = SqliteFile.Open(_path))
            using (var cmd = new SqliteCommand("SELECT Code, Name FROM Languages ORDER BY Name", c))
            using (var r = cmd.ExecuteReader())
            {
                while (r.Read()) list.Add(new Language(r.GetString(0), r.GetString(1)));
            }
            return list.ToArray();
        }

        private class SqliteTranslation : ITranslation
        {
            private readonly string _path;
            private readonly Language _language;
            private Dictionary<string, string> _cache;

            public SqliteTranslation(string path, Language language)
            {
                _path = path;
                _language = language;
            }

            /// <summary>
            /// Returns true only when a translation exists. `inputStr` is always replaced by the
            /// target, or by the original text, with placeholders filled. Null input returns false
            /// and is left unchanged.
            /// </summary>
            public bool Translate(ref string inputStr, bool noCache, params object[] values)
            {
                if (inputStr == null) return false;
                string target = null;
                try
                {
                    // With `noCache`, the database is queried on every call and the cache is left
                    // untouched. Otherwise the whole language is loaded once.
                    target = noCache ? Query(inputStr) : Cache().TryGetValue(inputStr, out var t) ? t : null;
                }
                catch (Exception e) when (e is SqliteException || e is IOException)
                {
                    Logger.Exception(e, "Translations unavailable: " + _path);
                    // An empty cache stops cached lookups from retrying a broken database.
                    // `noCache` calls still retry.
                    _cache = new Dictionary<string, string>();
                }
                inputStr = Translator.FillPlaceholders(target ?? inputStr, values);
                return target != null;
            }

            private string Query(string source)
            {
                using (var c = SqliteFile.Open(_path))
                using (var cmd = new SqliteCommand("SELECT Target FROM Translations WHERE Language = @lang AND Source = @source", c))
                {
                    cmd.Parameters.AddWithValue("@lang", _language.Code);
                    cmd.Parameters.AddWithValue("@source", source);
                    // Null both when no row matches and when Target is NULL.
                    return cmd.ExecuteScalar() as string;
                }
            }

            private Dictionary<string, string> Cache()
            {
                if (_cache == null)
                {
                    // Ordinal matching: source text must match exactly, case included.
                    var d = new Dictionary<string, string>(StringComparer.Ordinal);
                    using (var c = SqliteFile.Open(_path))
                    using (var cmd = new SqliteCommand("SELECT Source, Target FROM Translations WHERE Language = @lang", c))
                    {
                        cmd.Parameters.AddWithValue("@lang", _language.Code);
                        // When Source rows repeat, the last one read wins.
                        using (var r = cmd.ExecuteReader())
                        {
                            while (r.Read()) d[r.GetString(0)] = r.GetString(1);
                        }
                    }
                    _cache = d;
                }
                return _cache;
            }
        }
    }

    /// <summary>
    /// Areas from Areas.db: table Areas(Code, Name, CountryCode, TrunkPrefix, InternationalPrefix),
    /// Code being the E.164 prefix without '+'.
    /// </summary>
    public class SqliteAreaProvider : AreaProvider
    {
        private readonly string _path;
        private Dictionary<string, Area> _areas;
        private int _longest;

        public SqliteAreaProvider(string path)
        {
            _path = SqliteFile.Locate(path);
        }

        /// <summary>
        /// Longest-prefix match. With codes "1" and "1242", the digits "12425551234" try "1242"
        /// first and match it. Empty digits give null.
        /// </summary>
        protected override Area FindArea(string e164Digits)
        {
            // Must run before the loop: `_longest` stays 0 until the areas are loaded.
            var areas = Areas();
            for (var len = Math.Min(_longest, e164Digits.Length); len > 0; len--)
            {
                if (areas.TryGetValue(e164Digits.Substring(0, len), out var a)) return a;
            }
            return null;
        }

        private Dictionary<string, Area> Areas()
        {
            if (_areas != null) return _areas;
            var d = new Dictionary<string, Area>(StringComparer.Ordinal);
            try
            {
                using (var c = SqliteFile.Open(_path))
                using (var cmd = new SqliteCommand("SELECT Code, Name, CountryCode, TrunkPrefix, InternationalPrefix FROM Areas", c))
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        // A NULL trunk prefix becomes "" and a NULL international prefix becomes
                        // "00".
                        var a = new Area(r.GetString(0), r.GetString(1), r.GetString(2), r.IsDBNull(3) ? "" : r.GetString(3), r.IsDBNull(4) ? "00" : r.GetString(4));
                        // When a code repeats, the last row read wins.
                        d[a.Code] = a;
                        _longest = Math.Max(_longest, a.Code.Length);
                    }
                }
            }
            catch (Exception e) when (e is SqliteException || e is IOException)
            {
                // Rows read before the failure are kept and cached, so the database is not
                // retried.
                Logger.Exception(e, "Areas unavailable: " + _path);
            }
            return _areas = d;
        }
    }
}
