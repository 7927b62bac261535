using System;
using System.IO;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Preferences;
using Xunit;

namespace Integrator.Tests.Common
{
    public class PreferencesTests
    {
        [Fact]
        public void SettingsSurviveReloadEncryptedAndTagged()
        {
            var dir = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
            var file = new FileName(dir).ChangeKey("settings.json");
            var prefs = new JsonFilePreferences(file);
            PreferencesKey? seen = null;
            // Records the key of the last string set, including its tag.
            prefs.StringSet += (s, e) => seen = e.Key;

            prefs.SetEncryptedString("Login.Password", "s3cret pässword", "key-1");
            prefs.SetString("Login.AccessToken", "token-a", "Webex");
            // The tag is part of the key, shown as Key[Tag]. Values under different tags are kept
            // apart.
            prefs.SetString("Login.AccessToken", "token-b", "Boom");
            Assert.Equal("Login.AccessToken[Boom]", seen?.Key);
            prefs.SetDateTime("Login.ExpiresAt", new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc), "Boom");
            prefs.SetString((PreferencesKey)"Views", "{}");
            // Setting null removes the value.
            prefs.SetString("Views", null);

            Assert.DoesNotContain("s3cret", File.ReadAllText(file.FullPath));

            var reloaded = new JsonFilePreferences(file);
            Assert.Equal("s3cret pässword", reloaded.GetEncryptedString("Login.Password", "key-1"));
            // A wrong key gives null rather than throwing.
            Assert.Null(reloaded.GetEncryptedString("Login.Password", "other key"));
            Assert.Equal("token-a", reloaded.GetString("Login.AccessToken", "Webex"));
            Assert.Equal("token-b", reloaded.GetString("Login.AccessToken", "Boom"));
            // The untagged key is separate from the tagged ones.
            Assert.Null(reloaded.GetString("Login.AccessToken"));
            // ToUniversalTime normalises whichever DateTimeKind is read back before comparing.
            Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc), reloaded.GetDateTime("Login.ExpiresAt", "Boom")?.ToUniversalTime());
            Assert.Null(reloaded.GetString("Views"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CorruptFileStartsEmpty()
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "{ not json");
            var prefs = new JsonFilePreferences(new FileName(path));

            // An unparsable file is treated as empty and is overwritten on the next set.
            Assert.Null(prefs.GetString("Language"));
            prefs.SetString("Language", "de");
            Assert.Equal("de", new JsonFilePreferences(new FileName(path)).GetString("Language"));
            File.Delete(path);
        }
    }
}
