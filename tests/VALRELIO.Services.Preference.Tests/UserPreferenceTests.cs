/*
 * Checks per-user preferences of section MAIL. It reads values that a test inserts directly and
 * stores values per user through IUserPreference. It also changes a definition's default and
 * bounds with UserPreference.Update.
 */
using System.Linq;
using VALRELIO.Services.Preference.Bll;
using VALRELIO.Services.Preference.Model;
using Xunit;

namespace VALRELIO.Services.Preference.Tests
{
    public class UserPreferenceTests : TestDatabase
    {
        [Fact]
        public void ReadsAUsersPreferences()
        {
            // Rows are preference guid, user and value, in that order.
            Execute("INSERT INTO T_PREF_USER_PREFERENCE_VALUE VALUES ('USER-THEME', 'alice', 'dark')");
            Execute("INSERT INTO T_PREF_USER_PREFERENCE_VALUE VALUES ('USER-FONT', 'alice', '14')");
            Execute("INSERT INTO T_PREF_USER_PREFERENCE_VALUE VALUES ('USER-THEME', 'bob', 'blue')");
            IUserPreference alice = LocalPreferenceManager.GetUserPreference("alice", "MAIL");

            Assert.Equal(("alice", "MAIL"), (alice.UserID, alice.SectionID));
            Assert.Equal("dark", alice.GetValue("Theme"));
            Assert.Equal("14", alice["Font"]);
            // A user with no stored value reads an empty string, not the definition's default
            // light.
            Assert.Equal("", LocalPreferenceManager.GetUserPreference("carol", "MAIL").GetValue("Theme"));
            Assert.Equal(new[] { "Font=14", "Theme=dark" }, alice.SectionPreferences.Select(p => p.Key + "=" + p.Value).OrderBy(s => s));
            // SectionPreferences holds only stored values.
            Assert.Empty(LocalPreferenceManager.GetUserPreference("carol", "MAIL").SectionPreferences);

            UserPreferenceInfo font = UserPreference.GetUserPreferenceByGuid("alice", "MAIL", "Font");
            // The joined info carries the user's value 14 alongside the default 12 and the bounds
            // 20 and 8.
            Assert.Equal(("USER-FONT", "USER-FONT name", "alice", "14", "12", 20, 8), (font.PreferenceGuid, font.PreferenceHimt, font.UserID, font.PreferenceValue, font.PreferenceDefaultValue, font.PreferenceMaxValue, font.PreferenceMinValue));
            // Null when the user has no stored value for the key.
            Assert.Null(UserPreference.GetUserPreferenceByGuid("carol", "MAIL", "Font"));
            Assert.Equal("alice", UserPreference.GetUserPreferenceBySectionID("alice", "MAIL").UserID);
            Assert.Null(UserPreference.GetUserPreferenceBySectionID("carol", "MAIL"));
            Assert.Equal(2, UserPreference.GetListUserPreferenceBySectionID("alice", "MAIL").Count);
            // Across users, only the Font row falls under CATG-CHILD.
            Assert.Equal("14", Assert.Single(UserPreference.GetListUserPreferenceByCatgGuid("CATG-CHILD")).PreferenceValue);
            Assert.Equal("Theme", UserPreference.GetSingleUserPreferenceInfoByGuid("USER-THEME").PreferenceKey);
            Assert.Equal("14", UserPreference.GetUserPreferenceValue("USER-FONT"));
            Assert.Equal("", UserPreference.GetUserPreferenceValue("USER-MISSING"));
            Assert.Equal("Font", UserPreference.GetUserPreferenceValue("USER-FONT", "Font").PreferenceKey);
            // A key that doesn't match the guid's definition gives null here, whereas the platform
            // counterpart gives an empty string.
            Assert.Null(UserPreference.GetUserPreferenceValue("USER-FONT", "Theme"));
            Assert.Equal("blue", UserPreferenceValue.GetUserPreferenceValue("bob", "USER-THEME"));
            Assert.Equal("", UserPreferenceValue.GetUserPreferenceValue("bob", "USER-FONT"));
            Assert.Equal("dark", UserPreferenceValue.GetUserPreferenceValue("alice", "MAIL", "Theme"));
            // Theme is defined in MAIL only, so asking in CHAT gives an empty string.
            Assert.Equal("", UserPreferenceValue.GetUserPreferenceValue("alice", "CHAT", "Theme"));
            Assert.Equal("alice", UserPreferenceValue.GetSinglePreferenceValue("USER-FONT").UserId);
        }

        [Fact]
        public void EachUserSetsTheirOwnPreference()
        {
            IUserPreference alice = LocalPreferenceManager.GetUserPreference("alice", "MAIL");
            IUserPreference bob = LocalPreferenceManager.GetUserPreference("bob", "MAIL");

            Assert.True(alice.SetValue("Theme", "dark"));
            Assert.True(bob.SetValue("Theme", "blue"));
            // Setting the same key again replaces the user's row; the stored values hold one row
            // for it.
            Assert.True(alice.SetValue("Theme", "light"));
            bob["Font"] = "16";
            Assert.False(alice.SetValue("Colour", "red"));
            // An unknown key in the section, or a key from another section, is refused.
            Assert.False(LocalPreferenceManager.GetUserPreference("alice", "CHAT").SetValue("Theme", "red"));

            Assert.Equal("light", alice.GetValue("Theme"));
            Assert.Equal("blue", bob["Theme"]);
            Assert.Equal("light", Assert.Single(alice.SectionPreferences).Value);
            // Ordered by preference guid, then user: USER-FONT's bob=16 sorts before both
            // USER-THEME rows.
            Assert.Equal(new[] { "bob=16", "alice=light", "bob=blue" }, StoredValues());
        }

        [Fact]
        public void ChangesADefinitionsDefaultAndBounds()
        {
            UserPreferenceInfo font = UserPreference.GetSingleUserPreferenceInfoByGuid("USER-FONT");
            font.PreferenceDefaultValue = "10";
            font.PreferenceMaxValue = 30;
            // A null minimum is stored and read back as null.
            font.PreferenceMinValue = null;
            UserPreferenceInfo unknown = UserPreference.GetSingleUserPreferenceInfoByGuid("USER-THEME");
            unknown.PreferenceGuid = "USER-MISSING";

            Assert.True(UserPreference.Update(font));
            // A guid with no definition row is refused.
            Assert.False(UserPreference.Update(unknown));

            UserPreferenceInfo saved = UserPreference.GetSingleUserPreferenceInfoByGuid("USER-FONT");
            Assert.Equal(("10", 30, null), (saved.PreferenceDefaultValue, saved.PreferenceMaxValue, saved.PreferenceMinValue));
            // The other definition keeps its seeded default.
            Assert.Equal("light", UserPreference.GetSingleUserPreferenceInfoByGuid("USER-THEME").PreferenceDefaultValue);
        }
    }
}
