/*
 * Reads and updates preference definitions in T_PREF_USER_PREFERENCE. Every query selects the same
 * columns: the definition row, left-joined to its localized text in T_LANG_RESSTRING for the
 * resource domain in resDomainGuid, and to stored per-user values in T_PREF_USER_PREFERENCE_VALUE.
 * The queries differ only in their WHERE filters, and each filter also includes F_LANG_ID, read
 * from LangContext.CurrentUserPreferenceLanguageID at call time. Rows become UserPreferenceInfo
 * objects through the shared GetInfoByReader mapper, via the DB helper's single-instance or list
 * methods. Update writes back only the default, max and min values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VALRELIO.Services.GSqlWraper;
using VALRELIO.Services.Lang;
using VALRELIO.Services.Preference.Model;

namespace VALRELIO.Services.Preference.DAL
{
   public class UserPreference
    {
       /// <summary>
       /// Resource domain that selects which localized string in T_LANG_RESSTRING is joined as the
       /// preference hint (F_VALUE); every query of this class binds it as F_RESDOMAIN_ID.
       /// </summary>
       private readonly string resDomainGuid = "75F90837-E2F5-42B2-BE33-008045840622";

       #region 方法

       /// <summary>
       /// 更新用户偏好
       /// </summary>
       /// <param name="info">用户偏好实例</param>
       public bool Update(UserPreferenceInfo info)
       {
           // Matches on F_PREFERENCE_GUID alone and sets only the three value columns, so key,
           // section, category and value type stay as stored.
           string strSql = "UPDATE T_PREF_USER_PREFERENCE " +
"SET F_PREFERENCE_DEFAULT_VALUE =:F_PREFERENCE_DEFAULT_VALUE," +
   "F_PREFERENCE_MAX_VALUE=:F_PREFERENCE_MAX_VALUE," +
"F_PREFERENCE_MIN_VALUE=:F_PREFERENCE_MIN_VALUE" +
"  where F_PREFERENCE_GUID =:F_PREFERENCE_GUID";
           // The affected-row count decides the result: 0, when no definition has that GUID, gives
           // false, and any positive count gives true.
           if (DB.ExecuteNonQuery(strSql, delegate(IParameterSet p)
           {
               p.AddWithValue("F_PREFERENCE_GUID", DbType.String, info.PreferenceGuid);
               p.AddWithValue("F_PREFERENCE_DEFAULT_VALUE", DbType.String, info.PreferenceDefaultValue);
               p.AddWithValue("F_PREFERENCE_MAX_VALUE", DbType.String, info.PreferenceMaxValue);
               p.AddWithValue("F_PREFERENCE_MIN_VALUE", DbType.String, info.PreferenceMinValue);
           }) <= 0)
           {
               return false;
           }
           return true;
       }

       /// <summary>
       /// 根据guid得UserPreferenceInfo实例
       /// </summary>
       /// <param name="preferenceGuid">模块偏好guid</param>
       /// <returns>UserPreferenceInfo实例</returns>
       public UserPreferenceInfo GetSingleUserPreferenceInfoByGuid(string preferenceGuid)
       {
           // The join to T_PREF_USER_PREFERENCE_VALUE has no user condition. A definition for
           // which several users stored values therefore yields one row per user, each with that
           // user's F_USER_ID and F_PREFERENCE_VALUE. A definition with no stored value yields a
           // single row whose user columns are null.
           string strSql = "SELECT " +
             "A.F_PREFERENCE_GUID,B.F_VALUE,U.F_PREFERENCE_VALUE,U.F_USER_ID,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE," +
             "F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_DEFAULT_VALUE FROM " +
             "T_PREF_USER_PREFERENCE A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID=:F_RESDOMAIN_ID" +
             "   LEFT JOIN   T_PREF_USER_PREFERENCE_VALUE U ON A.F_PREFERENCE_GUID= U.F_PREFERENCE_GUID" +
             "   where A.F_PREFERENCE_GUID =:F_PREFERENCE_GUID and F_LANG_ID=:F_LANG_ID";
           // Which of several matching rows is used, and what comes back when none match, is
           // decided by ExecuteAndGetInstance; GetInfoByReader only fills the instance from a row.
           UserPreferenceInfo info = DB.ExecuteAndGetInstance(strSql,

               new RecordMapper<UserPreferenceInfo>(GetInfoByReader),

               delegate(IParameterSet p)
               {
                   p.AddWithValue("F_RESDOMAIN_ID", DbType.String, resDomainGuid);
                   p.AddWithValue("F_PREFERENCE_GUID", DbType.String, preferenceGuid);
                   // The language ID is read on every call rather than kept, so the same GUID can
                   // return a different hint after the current language changes.
                   p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
               });
           return info;
       }

       /// <summary>
       /// 根据查询条件得到用户偏好列表
       /// </summary>
       /// <param name="catgGuid">模块偏好guid</param>
       /// <returns>用户偏好列表</returns>
       public IList<UserPreferenceInfo> GetListUserPreferenceInfo(string catgGuid)
       {
           // Same columns and joins as the GUID lookup, filtered by category. A definition in the
           // category that passes the language filter appears once, plus once more for each
           // additional user with a stored value, so the list can hold repeated PreferenceGuid
           // entries with different UserID values.
           string strSql = "SELECT " +
             "A.F_PREFERENCE_GUID,B.F_VALUE,U.F_PREFERENCE_VALUE,U.F_USER_ID,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE," +
             "F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_DEFAULT_VALUE FROM " +
             "T_PREF_USER_PREFERENCE A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID=:F_RESDOMAIN_ID" +
             "   LEFT JOIN   T_PREF_USER_PREFERENCE_VALUE U ON A.F_PREFERENCE_GUID= U.F_PREFERENCE_GUID" +
             "  where F_CATG_GUID =:F_CATG_GUID and F_LANG_ID=:F_LANG_ID";
           // Each row becomes its own UserPreferenceInfo via GetInfoByReader, in whatever order
           // the database returns them, since the query has no ORDER BY.
           List<UserPreferenceInfo> listInfo = DB.ExecuteAndGetInstanceList(strSql,

               new RecordMapper<UserPreferenceInfo>(GetInfoByReader),

               delegate(IParameterSet p)
               {
                   p.AddWithValue("F_RESDOMAIN_ID", DbType.String, resDomainGuid);
                   p.AddWithValue("F_CATG_GUID", DbType.String, catgGuid);
                   p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
               });
           return listInfo;
       }

       /// <summary>
       /// 根据栏位id得UserPreferenceInfo实例
       /// </summary>
       /// <param name="sectionID">区段ID</param>
       /// <param name="preferenceKey">用户偏好Key</param>
       /// <returns>UserPreferenceInfo实例</returns>
       public UserPreferenceInfo GetSingleUserPreferenceInfoByGuid(string sectionID, string preferenceKey)
       {
           // Overload that finds a definition by section and key instead of GUID. As in the GUID
           // lookup, values of all users are joined, so the user fields of the result may come
           // from any user's stored value, or be empty when none is stored.
           string strSql = "SELECT " +
             "A.F_PREFERENCE_GUID,B.F_VALUE,U.F_PREFERENCE_VALUE,U.F_USER_ID,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE," +
             "F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_DEFAULT_VALUE FROM " +
             "T_PREF_USER_PREFERENCE A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID=:F_RESDOMAIN_ID" +
             "    LEFT JOIN   T_PREF_USER_PREFERENCE_VALUE U ON A.F_PREFERENCE_GUID= U.F_PREFERENCE_GUID" +
             " where F_SECTION_ID =:F_SECTION_ID and F_PREFERENCE_KEY=:F_PREFERENCE_KEY and F_LANG_ID=:F_LANG_ID";
           UserPreferenceInfo info = DB.ExecuteAndGetInstance(strSql,

               new RecordMapper<UserPreferenceInfo>(GetInfoByReader),

               delegate(IParameterSet p)
               {
                   p.AddWithValue("F_RESDOMAIN_ID", DbType.String, resDomainGuid);
                   p.AddWithValue("F_SECTION_ID", DbType.String, sectionID);
                   p.AddWithValue("F_PREFERENCE_KEY", DbType.String, preferenceKey);
                   p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
               });
           return info;
       }

       /// <summary>
       /// 通过栏位id得UserPreferenceInfo实例
       /// </summary>
       /// <param name="userID">用户id</param>
       /// <param name="sectionID">栏位id</param>
       /// <returns>UserPreferenceInfo实例</returns>
       public UserPreferenceInfo GetUserPreferenceInfoBySectionID(string userID, string sectionID)
       {
           // Unlike the queries above, F_USER_ID is tested in the WHERE clause, after the LEFT
           // JOIN. A definition this user has no stored value for has a null F_USER_ID there and
           // drops out. Example: section S defines keys A and B and the user saved only A, so only
           // the row for A is returned.
           string strSql = "SELECT " +
             "A.F_PREFERENCE_GUID,B.F_VALUE,U.F_PREFERENCE_VALUE,U.F_USER_ID,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE," +
             "F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_DEFAULT_VALUE FROM " +
             " T_PREF_USER_PREFERENCE A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID=:F_RESDOMAIN_ID" +
             "  LEFT JOIN T_PREF_USER_PREFERENCE_VALUE U  ON  A.F_PREFERENCE_GUID = U.F_PREFERENCE_GUID" +
              "   where F_SECTION_ID =:F_SECTION_ID  and F_LANG_ID=:F_LANG_ID and F_USER_ID=:F_USER_ID";
           UserPreferenceInfo info = DB.ExecuteAndGetInstance(strSql,

               new RecordMapper<UserPreferenceInfo>(GetInfoByReader),

               delegate(IParameterSet p)
               {
                   p.AddWithValue("F_RESDOMAIN_ID", DbType.String, resDomainGuid);
                   p.AddWithValue("F_SECTION_ID", DbType.String, sectionID);
                   p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
                   p.AddWithValue("F_USER_ID", DbType.String, userID);
               });
           return info;
       }

       /// <summary>
       /// 根据栏位id得UserPreferenceInfo列表
       /// </summary>
       /// <param name="userID">用户id</param>
       /// <param name="sectionID">栏位id</param>
       /// <returns>UserPreferenceInfo列表</returns>
       public IList<UserPreferenceInfo> GetListUserPreferenceInfoBySectionID(string userID, string sectionID)
       {
           // List form of the per-user section query: one entry per definition in the section that
           // this user has stored a value for, and no entries when the user stored none.
           string strSql = "SELECT " +
             "A.F_PREFERENCE_GUID,B.F_VALUE,U.F_PREFERENCE_VALUE,U.F_USER_ID,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE," +
             "F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_DEFAULT_VALUE FROM " +
             " T_PREF_USER_PREFERENCE A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID=:F_RESDOMAIN_ID" +
             "  LEFT JOIN T_PREF_USER_PREFERENCE_VALUE U  ON  A.F_PREFERENCE_GUID = U.F_PREFERENCE_GUID" +
             "   where F_SECTION_ID =:F_SECTION_ID  and F_LANG_ID=:F_LANG_ID and F_USER_ID=:F_USER_ID";
           List<UserPreferenceInfo> listInfo = DB.ExecuteAndGetInstanceList(strSql,

               new RecordMapper<UserPreferenceInfo>(GetInfoByReader),

               delegate(IParameterSet p)
               {
                   p.AddWithValue("F_RESDOMAIN_ID", DbType.String, resDomainGuid);
                   p.AddWithValue("F_SECTION_ID", DbType.String, sectionID);
                   p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
                   p.AddWithValue("F_USER_ID", DbType.String, userID);
               });
           return listInfo;
       }

       /// <summary>
       /// 根据栏位id得UserPreferenceInfo实例
       /// </summary>
       /// <param name="userID">用户id</param>
       /// <param name="sectionID">栏位id</param>
       /// <param name="preferenceKey">用户偏好Key</param>
       /// <returns>UserPreferenceInfo实例</returns>
       public UserPreferenceInfo GetSingleUserPreferenceInfoBySectionID(string userID, string sectionID, string preferenceKey)
       {
           // Adds the key to the per-user section filter; when this user has no stored value under
           // that key, no row matches.
           string strSql = "SELECT " +
             "A.F_PREFERENCE_GUID,B.F_VALUE,U.F_PREFERENCE_VALUE,U.F_USER_ID,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE," +
             "F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_DEFAULT_VALUE FROM " +
             " T_PREF_USER_PREFERENCE A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID=:F_RESDOMAIN_ID" +
             "  LEFT JOIN T_PREF_USER_PREFERENCE_VALUE U  ON  A.F_PREFERENCE_GUID = U.F_PREFERENCE_GUID" +
              "   where F_SECTION_ID =:F_SECTION_ID  and F_LANG_ID=:F_LANG_ID and F_USER_ID=:F_USER_ID  and F_PREFERENCE_KEY=:F_PREFERENCE_KEY";
           UserPreferenceInfo info = DB.ExecuteAndGetInstance(strSql,

               new RecordMapper<UserPreferenceInfo>(GetInfoByReader),

               delegate(IParameterSet p)
               {
                   p.AddWithValue("F_RESDOMAIN_ID", DbType.String, resDomainGuid);
                   p.AddWithValue("F_SECTION_ID", DbType.String, sectionID);
                   p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
                   p.AddWithValue("F_PREFERENCE_KEY", DbType.String, preferenceKey);
                   p.AddWithValue("F_USER_ID", DbType.String, userID);
               });

           return info;
       }

       /// <summary>
       /// 根据栏位id得UserPreferenceInfo实例
       /// </summary>
       /// <param name="sectionID">栏位id</param>
       /// <param name="preferenceKey">用户偏好Key</param>
       /// <returns>UserPreferenceInfo实例</returns>
       public UserPreferenceInfo GetSingleUserPreferenceInfoBySectionIDAndKey(string sectionID, string preferenceKey)
       {
           // Section-and-key lookup without a user filter, the same filter set as the two-argument
           // GetSingleUserPreferenceInfoByGuid overload; the user fields may belong to any user
           // with a stored value, or be empty.
           string strSql = "SELECT " +
             "A.F_PREFERENCE_GUID,B.F_VALUE,U.F_PREFERENCE_VALUE,U.F_USER_ID,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE," +
             "F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_DEFAULT_VALUE FROM " +
             " T_PREF_USER_PREFERENCE A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID=:F_RESDOMAIN_ID" +
             "  LEFT JOIN T_PREF_USER_PREFERENCE_VALUE U  ON  A.F_PREFERENCE_GUID = U.F_PREFERENCE_GUID" +
              "   where F_SECTION_ID =:F_SECTION_ID  and F_LANG_ID=:F_LANG_ID   and F_PREFERENCE_KEY=:F_PREFERENCE_KEY";
           UserPreferenceInfo info = DB.ExecuteAndGetInstance(strSql,

               new RecordMapper<UserPreferenceInfo>(GetInfoByReader),

               delegate(IParameterSet p)
               {
                   p.AddWithValue("F_RESDOMAIN_ID", DbType.String, resDomainGuid);
                   p.AddWithValue("F_SECTION_ID", DbType.String, sectionID);
                   p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
                   p.AddWithValue("F_PREFERENCE_KEY", DbType.String, preferenceKey);
               });
           return info;
       }

       /// <summary>
       /// 根据guid和key得UserPreferenceInfo实例
       /// </summary>
       /// <param name="preferenceGuid">模块偏好guid</param>
       /// <param name="preferenceKey">用户偏好Key</param>
       /// <returns>UserPreferenceInfo实例</returns>
       public UserPreferenceInfo GetSingleUserPreferenceInfoByGuidAndKey(string preferenceGuid, string preferenceKey)
       {
           // Filters on both GUID and key, so a GUID whose definition carries a different key
           // matches nothing.
           string strSql = "SELECT " +
             "A.F_PREFERENCE_GUID,B.F_VALUE,U.F_PREFERENCE_VALUE,U.F_USER_ID,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE," +
             "F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_DEFAULT_VALUE FROM " +
             "T_PREF_USER_PREFERENCE A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID=:F_RESDOMAIN_ID" +
             "  LEFT JOIN   T_PREF_USER_PREFERENCE_VALUE U ON A.F_PREFERENCE_GUID= U.F_PREFERENCE_GUID" +
             "   where A.F_PREFERENCE_GUID =:F_PREFERENCE_GUID and F_PREFERENCE_KEY=:F_PREFERENCE_KEY and F_LANG_ID=:F_LANG_ID";
           UserPreferenceInfo info = DB.ExecuteAndGetInstance(strSql,

               new RecordMapper<UserPreferenceInfo>(GetInfoByReader),

               delegate(IParameterSet p)
               {
                   p.AddWithValue("F_RESDOMAIN_ID", DbType.String, resDomainGuid);
                   p.AddWithValue("F_PREFERENCE_GUID", DbType.String, preferenceGuid);
                   p.AddWithValue("F_PREFERENCE_KEY", DbType.String, preferenceKey);
                   p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
               });
           return info;
       }

       #endregion
       #region 反射生成实体
       /// <summary>
       /// 反射datareader到实体
       /// </summary>
       /// <param name="dr">查询结果</param>
       /// <param name="info">实体</param>
       private void GetInfoByReader(IDataReader dr, UserPreferenceInfo info)
       {
           // Maps one joined row and is shared by every query in this class, so each of them must
           // select exactly these column names, or the lookup by name fails.
           info.PreferenceGuid = dr["F_PREFERENCE_GUID"].ToString();
           info.SectionID = dr["F_SECTION_ID"].ToString();
           info.CatgGuid = dr["F_CATG_GUID"].ToString();
           // Convert.ToBoolean takes boolean or numeric values (0 is false, any other number
           // true); a DBNull in F_IS_ENUM throws.
           info.IsEnum = Convert.ToBoolean(dr["F_IS_ENUM"]);
           info.PreferenceKey = dr["F_PREFERENCE_KEY"].ToString();
           info.PreferenceDefaultValue = dr["F_PREFERENCE_DEFAULT_VALUE"].ToString();
           // F_VALUE comes from the LEFT JOIN to the resource strings. With no string for this
           // GUID and resource domain it is DBNull, which ToString turns into an empty hint.
           info.PreferenceHimt = dr["F_VALUE"].ToString();
           // An empty ToString result means DBNull, so an unset bound becomes null instead of
           // making Convert.ToInt32 throw. A stored 100 gives 100, a missing value gives null, and
           // non-numeric text still throws FormatException.
           if (!string.IsNullOrEmpty(dr["F_PREFERENCE_MAX_VALUE"].ToString()))
           {
               info.PreferenceMaxValue = Convert.ToInt32(dr["F_PREFERENCE_MAX_VALUE"]);
           }
           else
           {
               info.PreferenceMaxValue = null;
           }

           // The lower bound gets the same null handling, separately from the upper one; nothing
           // here checks that min does not exceed max.
           if (!string.IsNullOrEmpty(dr["F_PREFERENCE_MIN_VALUE"].ToString()))
           {
               info.PreferenceMinValue = Convert.ToInt32(dr["F_PREFERENCE_MIN_VALUE"]);
           }
           else
           {
               info.PreferenceMinValue = null;
           }
           // Value type is required; a DBNull here makes Convert.ToInt32 throw.
           info.PreferenceValueType = Convert.ToInt32(dr["F_PREFERENCE_VALUE_TYPE"]);
           // Both user fields come from the LEFT JOIN to stored values, so a definition without a
           // stored value yields empty strings here, not null.
           info.UserID = dr["F_USER_ID"].ToString();
           info.PreferenceValue = dr["F_PREFERENCE_VALUE"].ToString();

       }
       #endregion


    }
}
