/*
 * Checks section and category lookups, and that their names and hints follow the current UI
 * culture. It relies on TestDatabase seeding en-US strings for most IDs and zh-CN strings for only
 * four.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using VALRELIO.Services.Lang;
using VALRELIO.Services.Preference.Bll;
using VALRELIO.Services.Preference.Model;
using Xunit;

namespace VALRELIO.Services.Preference.Tests
{
    public class SectionTests : TestDatabase
    {
        [Fact]
        public void ListsTheSectionsWithStringsInTheCurrentLanguage()
        {
            List<PreferenceSection> list = LocalPreferenceManager.GetAllPreferenceSections().List;

            // NEWS exists with display order 3 but has no strings, so only MAIL (1) and CHAT (2)
            // come back.
            Assert.Equal(new[] { "MAIL", "CHAT" }, list.OrderBy(s => s.DispOrder).Select(s => s.SectionID));
            Assert.Equal("MAIL name", list[0].SectionName);
            Assert.Equal("MAIL hint", list[0].SectionHint);
            // Section.GetListSectionInfo yields the same names in the same order.
            Assert.Equal(list.Select(s => s.SectionName), Section.GetListSectionInfo().Select(s => s.SectionName));
        }

        [Fact]
        public void LooksASectionUpById()
        {
            Assert.Equal("CHAT name", Section.GetSingleSectionInfo("CHAT").SectionName);
            // A section without strings is not found, just like one that doesn't exist.
            Assert.Null(Section.GetSingleSectionInfo("NEWS"));
            Assert.Equal("MAIL name", Category.GetSingleByGuid("CATG-ROOT").SectionName);
        }

        [Fact]
        public void BrowsesTheShownCategories()
        {
            CategoryInfo root = Category.GetSingleByGuid("CATG-ROOT");
            Assert.Equal(("CATG-ROOT name", "CATG-ROOT hint", "MAIL", 1, true), (root.CatgName, root.CatgHimt, root.SectionID, root.DispOrder, root.IsShow));
            // CATG-HIDDEN is stored with its show flag 0, so it is not found even though it has
            // strings.
            Assert.Null(Category.GetSingleByGuid("CATG-HIDDEN"));

            IList<CategoryInfo> children = Category.GetChildrenByParentCatGuid("CATG-ROOT");
            // Of CATG-ROOT's two children, only the shown one is returned.
            Assert.Equal("CATG-ROOT", Assert.Single(children).ParentCatgGuid);
            Assert.Equal("CATG-CHILD", children[0].CatgGuid);
            // Returns all shown categories of the section, the root included.
            Assert.Equal(new[] { "CATG-CHILD", "CATG-ROOT" }, Category.GetChildrenSectionID("MAIL").Select(c => c.CatgGuid).OrderBy(g => g));
            Assert.Empty(Category.GetChildrenSectionID("CHAT"));
        }

        [Fact]
        public void NamesAndHintsComeInTheCurrentUsersLanguage()
        {
            Assert.Equal(1033, LangContext.CurrentUserPreferenceLanguageID);
            // The language ID is read from the culture each time; the next test's TestDatabase
            // constructor sets en-US back.
            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            Assert.Equal(2052, LangContext.CurrentUserPreferenceLanguageID);

            // Only MAIL has a zh-CN string, so CHAT drops out.
            PreferenceSection mail = Assert.Single(LocalPreferenceManager.GetAllPreferenceSections().List);
            Assert.Equal("MAIL 名称", mail.SectionName);
            Assert.Equal("CATG-ROOT 名称", Category.GetSingleByGuid("CATG-ROOT").CatgName);
            // CATG-CHILD, PLAT-SERVER and USER-FONT have no zh-CN strings, so they act as if
            // undefined: no children, an empty value and a refused SetValue.
            Assert.Empty(Category.GetChildrenByParentCatGuid("CATG-ROOT"));
            Assert.Equal("PLAT-PAGESIZE 名称", PlatPreference.GetSinglePlatPreferenceInfoByGuid("PLAT-PAGESIZE").PreferenceHimt);
            Assert.Equal("", LocalPreferenceManager.GetPlatPreference("MAIL").GetValue("Server"));
            Assert.Equal("USER-THEME 名称", UserPreference.GetSingleUserPreferenceInfoByGuid("USER-THEME").PreferenceHimt);
            Assert.False(LocalPreferenceManager.GetUserPreference("alice", "MAIL").SetValue("Font", "14"));
        }
    }
}
