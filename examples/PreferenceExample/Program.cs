/*
 * Sets one user's preference in a database file and prints what the preference library reports
 * around it. When the file is missing, it first creates the tables from schema.sql and seeds two
 * sections, a category, platform and user preference definitions, Theme's choices, and their names
 * and hints. It then lists the sections, the given section's platform preferences and the allowed
 * choices of the key. After that it stores the value through IUserPreference and prints the user's
 * stored values. The UI culture is set before seeding because the name and hint rows are stored
 * under the language ID that LangContext derives from it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using VALRELIO.Services.GSqlWraper;
using VALRELIO.Services.Lang;
using VALRELIO.Services.Preference.Model;

namespace VALRELIO.Services.Preference.Example
{
    /// <summary>
    /// A host of the library: dotnet run --project examples/PreferenceExample -- prefs.db alice MAIL Theme dark
    /// </summary>
    class Program
    {
        const string ResDomainGuid = "75F90837-E2F5-42B2-BE33-008045840622";

        static int Main(string[] args)
        {
            // Arguments are the database file, user, section, key and value; a sixth, the culture
            // name, is optional.
            if (args.Length < 5)
            {
                Console.WriteLine("usage: PreferenceExample <database file> <user> <section> <key> <value> [culture, en-US by default]");
                return 1;
            }
            string user = args[1], section = args[2], key = args[3], value = args[4];
            // The host chooses its user's language through the UI culture.
            CultureInfo.CurrentUICulture = new CultureInfo(args.Length > 5 ? args[5] : "en-US");
            // This is checked before any database call, so the schema and seed rows go only into a
            // file that did not exist yet; an existing file is used as it is.
            bool isNew = !File.Exists(args[0]);
            DB.ConnectionString = "Data Source=" + args[0];
            if (isNew)
            {
                // Runs the schema script copied next to the program, with no parameters.
                DB.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")), p => { });
                StoreRows();
            }

            Console.WriteLine("Sections:");
            // The tests show that sections without a name string in the current language are not
            // listed, so a later run under a culture other than the first one's may list fewer
            // sections.
            foreach (PreferenceSection s in LocalPreferenceManager.GetAllPreferenceSections().List)
            {
                Console.WriteLine("  {0}: {1} ({2})", s.SectionID, s.SectionName, s.SectionHint);
            }
            Console.WriteLine("Platform preferences of {0}:", section);
            foreach (PreferenceItem item in LocalPreferenceManager.GetPlatPreference(section).SectionPreferences)
            {
                Console.WriteLine("  {0} = {1}", item.key, item.value);
            }
            // Null when the section defines no user preference with this key; only Theme has
            // stored choices, so other keys print an empty list.
            UserPreferenceInfo definition = Bll.UserPreference.GetSingleUserPreferenceInfoBySectionIDandKey(section, key);
            if (definition != null)
            {
                Console.WriteLine("Choices of {0} ({1}):", key, definition.PreferenceHimt);
                foreach (PreferenceValueSelectInfo choice in Bll.PreferenceValueSelect.GetPreferenceSelectValue(definition.PreferenceGuid))
                {
                    Console.WriteLine("  " + choice.PreferenceSelectValue);
                }
            }

            IUserPreference preference = LocalPreferenceManager.GetUserPreference(user, section);
            // False when the section defines no such key; the tests also show false when the
            // definition has no string in the current language.
            if (preference.SetValue(key, value))
            {
                Console.WriteLine("Stored {0} = {1} for {2}", key, value, user);
            }
            else
            {
                Console.WriteLine("Nothing stored: section {0} defines no preference {1}", section, key);
            }
            Console.WriteLine("Preferences of {0} in {1}:", user, section);
            // Holds only the values the user has stored, not the definitions' defaults.
            foreach (KeyValuePair<string, string> pair in preference.SectionPreferences)
            {
                Console.WriteLine("  {0} = {1}", pair.Key, pair.Value);
            }
            return 0;
        }

        /// <summary>
        /// Two sections, a category, platform and user preference definitions with their strings in
        /// the current language, and the choices of Theme.
        /// </summary>
        static void StoreRows()
        {
            Execute("INSERT INTO T_PREF_SECTION VALUES (:P0, :P1)", "MAIL", 1);
            Execute("INSERT INTO T_PREF_SECTION VALUES (:P0, :P1)", "CHAT", 2);
            Execute("INSERT INTO T_PREF_CATEGORY VALUES (:P0, :P1, :P2, NULL, 1)", "CATG-READ", 1, "MAIL");
            // The current value and the default both take :P4, so PageSize starts at its default
            // 20; 100 and 10 are its maximum and minimum.
            Execute("INSERT INTO T_PREF_PLAT_PREFERENCE VALUES (:P0, :P1, :P2, :P3, 1, 100, 10, 0, :P4, :P4)", "PLAT-PAGESIZE", "MAIL", "CATG-READ", "PageSize", "20");
            Execute("INSERT INTO T_PREF_PLAT_PREFERENCE VALUES (:P0, :P1, :P2, :P3, 2, NULL, NULL, 0, :P4, :P4)", "PLAT-SERVER", "MAIL", "CATG-READ", "Server", "localhost");
            // Theme's default is light; no user value rows are seeded, so a user reads an empty
            // value until they store one.
            Execute("INSERT INTO T_PREF_USER_PREFERENCE VALUES (:P0, :P1, :P2, :P3, 2, NULL, NULL, 1, :P4)", "USER-THEME", "MAIL", "CATG-READ", "Theme", "light");
            Execute("INSERT INTO T_PREF_USER_PREFERENCE VALUES (:P0, :P1, :P2, :P3, 2, NULL, NULL, 0, :P4)", "USER-FONT", "MAIL", "CATG-READ", "Font", "Arial");
            foreach (string choice in new[] { "blue", "dark", "light" })
            {
                // Each choice gets its own guid and points at USER-THEME's definition.
                Execute("INSERT INTO T_PREF_PREFERENCE_SELECT VALUES (:P0, :P1, :P2)", "SELECT-" + choice, "USER-THEME", choice);
            }
            string[,] strings =
            {
                { "MAIL", "Mail", "How mail is read and sent" },
                { "CHAT", "Chat", "Conversations" },
                { "CATG-READ", "Reading", "How messages are shown" },
                { "PLAT-PAGESIZE", "Messages per page", "" },
                { "PLAT-SERVER", "Mail server", "" },
                { "USER-THEME", "Colour theme", "" },
                { "USER-FONT", "Font", "" },
            };
            for (int i = 0; i < strings.GetLength(0); i++)
            {
                // Names and hints go in only under the current UI culture's language ID, which
                // Main sets before this runs.
                Execute("INSERT INTO T_LANG_RESSTRING VALUES (:P0, :P1, :P2, :P3, :P4)",
                    strings[i, 0], ResDomainGuid, LangContext.CurrentUserPreferenceLanguageID, strings[i, 1], strings[i, 2]);
            }
        }

        /// <summary>
        /// Runs SQL whose values are named :P0, :P1, ... in the order given.
        /// </summary>
        static void Execute(string sql, params object[] values)
        {
            DB.ExecuteNonQuery(sql, p =>
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // Ints are bound as Int32, and everything else, null included, as String.
                    p.AddWithValue("P" + i, values[i] is int ? DbType.Int32 : DbType.String, values[i]);
                }
            });
        }
    }
}
