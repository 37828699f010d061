/*
 * Checks the platform-wide preferences of the seeded MAIL section. Values are read through
 * IPlatPreference and the PlatPreference lookups, and written back through SetValue and the
 * indexer. Updates with null or unknown definitions must be refused, and a definition's allowed
 * choices are listed. Each test starts from a fresh TestDatabase.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Services.Preference.Bll;
using VALRELIO.Services.Preference.Model;
using Xunit;

namespace VALRELIO.Services.Preference.Tests
{
    public class PlatPreferenceTests : TestDatabase
    {
        [Fact]
        public void ReadsASectionsPlatformPreferences()
        {
            IPlatPreference plat = LocalPreferenceManager.GetPlatPreference("MAIL");

            Assert.Equal("MAIL", plat.SectionID);
            Assert.Equal("20", plat.GetValue("PageSize"));
            Assert.Equal("mail.local", plat["Server"]);
            // An unknown key reads as an empty string.
            Assert.Equal("", plat.GetValue("Missing"));
            Assert.Equal(new[] { "PageSize=20", "Server=mail.local" }, plat.SectionPreferences.Select(i => i.key + "=" + i.value).OrderBy(s => s));
            // CHAT has no platform preferences, so the result is an object with an empty
            // SectionID, not null.
            Assert.Equal("", LocalPreferenceManager.GetPlatPreference("CHAT").SectionID);

            PlatPreferenceInfo info = PlatPreference.GetSinglePlatPreferenceInfoByGuid("PLAT-PAGESIZE");
            // PreferenceHimt carries the name string, and the seeded default 25 is kept apart from
            // the current value 20.
            Assert.Equal(("PageSize", "PLAT-PAGESIZE name", "25", 100, 10, 1), (info.PreferenceKey, info.PreferenceHimt, info.PreferenceDefaultValue, info.PreferenceMaxValue, info.PreferenceMinValue, info.PreferenceValueType));
            PlatPreferenceInfo server = PlatPreference.GetPlatPreferenceBySectionIDandKey("MAIL", "Server");
            // Server was seeded with NULL bounds, which come back as null.
            Assert.Equal(("PLAT-SERVER", "CATG-CHILD", null, null), (server.PreferenceGuid, server.CatgGuid, server.PreferenceMaxValue, server.PreferenceMinValue));
            Assert.Null(PlatPreference.GetPlatPreferenceBySectionIDandKey("CHAT", "Server"));
            Assert.Equal("PLAT-SERVER", Assert.Single(PlatPreference.GetListPlatPreferenceByCatgGuid("CATG-CHILD")).PreferenceGuid);
            Assert.Equal(2, PlatPreference.GetListPlatPreferenceBySectionID("MAIL").Count);
            Assert.Equal("20", PlatPreference.GetPlatPreferenceValue("PLAT-PAGESIZE"));
            Assert.Equal("", PlatPreference.GetPlatPreferenceValue("PLAT-MISSING"));
            Assert.Equal("20", PlatPreference.GetSinglePlatPreferenceValue("PLAT-PAGESIZE", "PageSize"));
            // The key must match the guid's definition; PageSize's guid asked for Server gives an
            // empty string.
            Assert.Equal("", PlatPreference.GetSinglePlatPreferenceValue("PLAT-PAGESIZE", "Server"));
        }

        [Fact]
        public void ChangesAPlatformPreferencesValue()
        {
            IPlatPreference plat = LocalPreferenceManager.GetPlatPreference("MAIL");

            Assert.True(plat.SetValue("PageSize", "50"));
            plat["Server"] = "smtp.local";
            Assert.False(plat.SetValue("Missing", "1"));

            // A new manager reads 50, so SetValue wrote to the database and not only to this
            // object.
            Assert.Equal("50", LocalPreferenceManager.GetPlatPreference("MAIL").GetValue("PageSize"));
            Assert.Equal("smtp.local", PlatPreference.GetPlatPreferenceValue("PLAT-SERVER"));
            // Changing the value leaves the default as it was seeded.
            Assert.Equal("25", PlatPreference.GetSinglePlatPreferenceInfoByGuid("PLAT-PAGESIZE").PreferenceDefaultValue);
        }

        [Fact]
        public void UpdateSavesNoNullOrUnknownPreference()
        {
            PlatPreferenceInfo unknown = PlatPreference.GetSinglePlatPreferenceInfoByGuid("PLAT-PAGESIZE");
            unknown.PreferenceGuid = "PLAT-MISSING";

            // Null arguments and a guid with no row give false instead of throwing.
            Assert.False(PlatPreference.Update(null));
            Assert.False(PlatPreference.Update(unknown));
            Assert.False(UserPreference.Update(null));
            Assert.False(UserPreferenceValue.Update(null));
            Assert.False(UserPreferenceValue.Insert(null));
            Assert.Equal("20", PlatPreference.GetPlatPreferenceValue("PLAT-PAGESIZE"));
        }

        [Fact]
        public void ListsAPreferencesAllowedChoices()
        {
            IList<PreferenceValueSelectInfo> choices = PreferenceValueSelect.GetPreferenceSelectValue("USER-THEME");

            // The choices were seeded as light, dark, blue but come back in alphabetical order;
            // the seeded choice of PLAT-PAGESIZE is left out.
            Assert.Equal(new[] { "blue", "dark", "light" }, choices.Select(c => c.PreferenceSelectValue));
            Assert.All(choices, c => Assert.Equal("USER-THEME", c.PreferenceGuid));
            Assert.Equal("dark", choices[1].PreferenceSelectGuid);
            // A definition without choices gives an empty list.
            Assert.Empty(PreferenceValueSelect.GetPreferenceSelectValue("USER-FONT"));
        }
    }
}
