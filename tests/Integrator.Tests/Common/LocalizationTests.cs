using System;
using System.Linq;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Localization;
using UC.Localization;
using Xunit;

namespace Integrator.Tests.Common
{
    public class LocalizationTests
    {
        /// <summary>
        /// Languages.db and Areas.db are expected in the test output folder.
        /// </summary>
        private static string Db(string name) => System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

        [Fact]
        public void TranslatorUsesLanguagesDbAndFillsPlaceholders()
        {
            var provider = new SqliteTranslatorProvider(Db("Languages.db"));
            var de = provider.GetTranslator(new Language("de"), TranslatorKind.Default);

            var s = "Could not login: <1>";
            // <1> is filled from the first argument. True means a translation was found.
            Assert.True(de.Translate(ref s, false, "timeout"));
            Assert.Equal("Anmeldung fehlgeschlagen: timeout", s);

            s = "Not in the database <1>";
            // When no translation is found, the result is false, but the placeholders are still
            // filled.
            Assert.False(de.Translate(ref s, true, "x"));
            Assert.Equal("Not in the database x", s);

            Assert.Contains(provider.GetLanguages(), l => l.Code == "nl");

            // the path the client passes for ProgramData: the copy beside the program is used
            var fallback = new SqliteTranslatorProvider("/no/such/folder/Languages.db").GetTranslator(new Language("nl"), TranslatorKind.Default);
            s = "Error";
            Assert.True(fallback.Translate(ref s, false));
            Assert.Equal("Fout", s);
        }

        [Fact]
        public void AreasPlaceNumbersAndMakeDialStrings()
        {
            var areas = new SqliteAreaProvider(Db("Areas.db"));
            // The area is found from the number's prefix.
            var london = areas.CreateArea("+44 20 7946 0000");
            Assert.Equal("London", london.Name);

            var local = areas.CreateNumber("020 7946 0999", london);
            // A national number in the same country dials in national form but is stored
            // internationally.
            Assert.Equal("+442079460999", local.Tel);
            Assert.Equal("02079460999", local.DialString);
            Assert.Equal("+44 2079460999", local.DisplayTel);

            // 0049 is read as an international prefix, and a number in another country dials in
            // full international form.
            var berlin = areas.CreateNumber("0049 (30) 123456", london);
            Assert.Equal("+4930123456", berlin.Tel);
            Assert.Equal("+4930123456", berlin.DialString);
            Assert.Equal("Berlin", berlin.Area.Name);

            var us = areas.CreateArea("+12125550100");
            // From a +1 area, 011 is the international prefix.
            Assert.Equal("+442079460000", areas.CreateNumber("011442079460000", us).Tel);

            // Short numbers get no area and are dialled as given.
            var ext = areas.CreateNumber("1234", london);
            Assert.Equal("1234", ext.DialString);
            Assert.Null(ext.Area);
        }

        [Fact]
        public void PreparedNumbersFromText()
        {
            // "ext. 12" is too short to count. Brackets, dashes, spaces and slashes are stripped
            // from the rest.
            var found = PreparedNumber.ParseSimpleText("Call +44 (20) 7946-0000, or ext. 12; fax 0049 30/123456").Select(n => n.DialString).ToArray();
            Assert.Equal(new[] { "+442079460000", "004930123456" }, found);

            // Surrounding spaces are trimmed, and the star code is kept.
            Assert.True(PreparedNumber.TryParseSimpleText(" *97 123 ", out var pickup));
            Assert.Equal("*97123", pickup.DialString);
            // Any non-number text, or empty input, fails the parse.
            Assert.False(PreparedNumber.TryParseSimpleText("call 123", out _));
            Assert.False(PreparedNumber.TryParseSimpleText("", out _));
            Assert.Equal("+1 555".Replace(" ", ""), ((PreparedNumber)"+1 555").ToString());
        }
    }
}
