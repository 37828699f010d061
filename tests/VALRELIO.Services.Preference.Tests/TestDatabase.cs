/*
 * Base class that gives each test its own seeded database. The constructor points the static DB
 * connection string at a new temporary file, runs the schema script and inserts the rows the tests
 * assert on. Dispose deletes the file after the test. Because the connection string and the UI
 * culture are shared, the assembly turns off parallel test runs. StoredValues lets tests read the
 * user value rows back directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using VALRELIO.Services.GSqlWraper;
using VALRELIO.Services.Preference;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VALRELIO.Services.Preference.Tests
{
    /// <summary>
    /// A new SQLite file from the shipped schema for each test, with section MAIL (en-US and zh-CN
    /// strings), CHAT (en-US only) and NEWS (no strings), and the UI culture en-US.
    /// </summary>
    public abstract class TestDatabase : IDisposable
    {
        const string ResDomainGuid = "75F90837-E2F5-42B2-BE33-008045840622";
        const int En = 1033, Zh = 2052;
        /// <summary>
        /// A new guid per instance, so no two tests share a file.
        /// </summary>
        readonly string _File = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        protected TestDatabase()
        {
            // Resets the culture a previous test may have switched.
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            // Pooling is off so no pooled connection keeps the file open when Dispose deletes it.
            DB.ConnectionString = "Data Source=" + _File + ";Pooling=False";
            DB.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")), p => { });
            Execute("INSERT INTO T_PREF_SECTION VALUES (:P0, :P1)", "MAIL", 1);
            Execute("INSERT INTO T_PREF_SECTION VALUES (:P0, :P1)", "CHAT", 2);
            Execute("INSERT INTO T_PREF_SECTION VALUES (:P0, :P1)", "NEWS", 3);
            Execute("INSERT INTO T_PREF_CATEGORY VALUES (:P0, 1, 'MAIL', NULL, 1)", "CATG-ROOT");
            Execute("INSERT INTO T_PREF_CATEGORY VALUES (:P0, 2, 'MAIL', 'CATG-ROOT', 1)", "CATG-CHILD");
            // Show flag 0, so lookups skip this category.
            Execute("INSERT INTO T_PREF_CATEGORY VALUES (:P0, 3, 'MAIL', 'CATG-ROOT', 0)", "CATG-HIDDEN");
            // The current value 20 and the default 25 differ so tests can tell them apart; the
            // maximum is 100 and the minimum 10.
            Execute("INSERT INTO T_PREF_PLAT_PREFERENCE VALUES (:P0, 'MAIL', 'CATG-ROOT', :P1, 1, 100, 10, 0, '20', '25')", "PLAT-PAGESIZE", "PageSize");
            Execute("INSERT INTO T_PREF_PLAT_PREFERENCE VALUES (:P0, 'MAIL', 'CATG-CHILD', :P1, 2, NULL, NULL, 0, 'mail.local', '')", "PLAT-SERVER", "Server");
            // No user value rows are seeded; tests insert or set their own.
            Execute("INSERT INTO T_PREF_USER_PREFERENCE VALUES (:P0, 'MAIL', 'CATG-ROOT', :P1, 2, NULL, NULL, 1, 'light')", "USER-THEME", "Theme");
            Execute("INSERT INTO T_PREF_USER_PREFERENCE VALUES (:P0, 'MAIL', 'CATG-CHILD', :P1, 1, 20, 8, 0, '12')", "USER-FONT", "Font");
            foreach (string choice in new[] { "light", "dark", "blue" })
            {
                // :P0 fills both the choice guid and its value, so each choice's guid equals its
                // text.
                Execute("INSERT INTO T_PREF_PREFERENCE_SELECT VALUES (:P0, 'USER-THEME', :P0)", choice);
            }
            // This is a choice of a platform definition, so choice lists must be filtered by
            // preference guid.
            Execute("INSERT INTO T_PREF_PREFERENCE_SELECT VALUES ('size', 'PLAT-PAGESIZE', '50')");
            // en-US names and hints for every ID except NEWS, formed as the ID plus " name" or "
            // hint".
            foreach (string id in new[] { "MAIL", "CHAT", "CATG-ROOT", "CATG-CHILD", "CATG-HIDDEN", "PLAT-PAGESIZE", "PLAT-SERVER", "USER-THEME", "USER-FONT" })
            {
                Execute("INSERT INTO T_LANG_RESSTRING VALUES (:P0, :P1, :P2, :P3, :P4)", id, ResDomainGuid, En, id + " name", id + " hint");
            }
            // zh-CN strings exist only for these four, so under zh-CN the other IDs have no
            // strings.
            foreach (string id in new[] { "MAIL", "CATG-ROOT", "PLAT-PAGESIZE", "USER-THEME" })
            {
                Execute("INSERT INTO T_LANG_RESSTRING VALUES (:P0, :P1, :P2, :P3, :P4)", id, ResDomainGuid, Zh, id + " 名称", id + " 提示");
            }
        }

        /// <summary>
        /// Runs SQL whose values are named :P0, :P1, ... in the order given.
        /// </summary>
        protected static void Execute(string sql, params object[] values)
        {
            DB.ExecuteNonQuery(sql, p =>
            {
                for (int i = 0; i < values.Length; i++)
                {
                    p.AddWithValue("P" + i, values[i] is int ? DbType.Int32 : DbType.String, values[i]);
                }
            });
        }

        /// <summary>
        /// Every stored user value as "user=value", ordered by preference and user.
        /// </summary>
        protected static List<string> StoredValues()
        {
            // PreferenceItem holds a pair here: key is the user ID, and value is the stored value.
            List<string> rows = new List<string>();
            foreach (PreferenceItem row in DB.ExecuteAndGetInstanceList<PreferenceItem>(
                "SELECT F_USER_ID, F_PREFERENCE_VALUE FROM T_PREF_USER_PREFERENCE_VALUE ORDER BY F_PREFERENCE_GUID, F_USER_ID",
                (dr, item) => { item.key = dr["F_USER_ID"].ToString(); item.value = dr["F_PREFERENCE_VALUE"].ToString(); }, p => { }))
            {
                rows.Add(row.key + "=" + row.value);
            }
            return rows;
        }

        public void Dispose()
        {
            File.Delete(_File);
        }
    }
}
