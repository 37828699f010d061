/*
 * Reads and updates platform preference rows in T_PREF_PLAT_PREFERENCE through the DB helper,
 * using bound parameters for the caller's values. Every query joins T_LANG_RESSTRING on the
 * preference GUID within one fixed resource domain to pick up a display text. Each query also
 * binds the current user's language ID, so results follow LangContext at the moment of the call.
 * Each read hands one of two GetInfoByReader overloads to DB, and the compiler picks the overload
 * from the element type: PlatPreferenceInfo reads map every selected column, while the
 * PreferenceItem read maps only key and value. Update writes back only the value column.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.Preference.Model;
using System.Data;
using VALRELIO.Services.GSqlWraper;
using VALRELIO.Services.Lang;

namespace VALRELIO.Services.Preference.DAL
{
    public class PlatPreference
    {
        /// <summary>
        /// Resource-domain identifier concatenated as a literal into every SELECT so the
        /// language-string join only matches rows of this domain; changing it changes which display
        /// texts every read finds.
        /// </summary>
        readonly string  resDomainGuid = "75F90837-E2F5-42B2-BE33-008045840622";

        #region 更新操作

        #region 平台偏好项的更新方法

        /// <summary>
        /// 平台偏好项的更新方法
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool Update(PlatPreferenceInfo info)
        {
            // Only F_PREFERENCE_VALUE is written and the GUID selects the row, so any other fields
            // set on info are ignored by this update.
            string sql = @"UPDATE T_PREF_PLAT_PREFERENCE   SET F_PREFERENCE_VALUE =:F_PREFERENCE_VALUE  where F_PREFERENCE_GUID =:F_PREFERENCE_GUID ";
           
            #region 业务逻辑

            // Zero or fewer affected rows, e.g. a GUID that matches no row, gives false; one or
            // more gives true.
            if (DB.ExecuteNonQuery(sql, p =>
             {
                 p.AddWithValue("F_PREFERENCE_GUID", DbType.String, info.PreferenceGuid);
                 p.AddWithValue("F_PREFERENCE_VALUE", DbType.String, info.PreferenceValue);
             }) <= 0)
            {
                return false;
            }

            return true;
                #endregion          

           
        }

        #endregion

        #endregion

        #region 查询操作

        #region 通过平台偏好项的Guid获取实体

        /// <summary>
        /// 通过平台偏好项的Guid获取实体
        /// </summary>
        /// <param name="preferenceGuid"></param>
        /// <returns></returns>
        public PlatPreferenceInfo GetSinglePlatPreferenceInfoByGuid(string preferenceGuid)
        {
            // The resource-domain condition sits in the ON clause of the join, while the
            // preference GUID and language ID are bound as parameters in the WHERE clause.
            string sql = @"SELECT F_PREFERENCE_GUID,B.F_VALUE,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE,F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_VALUE,F_PREFERENCE_DEFAULT_VALUE FROM T_PREF_PLAT_PREFERENCE  A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "' where F_PREFERENCE_GUID =:F_PREFERENCE_GUID  and F_LANG_ID=:F_LANG_ID";

            #region 业务逻辑          
            // With PlatPreferenceInfo as the type argument, the method group GetInfoByReader
            // resolves to the overload that maps every column.
            PlatPreferenceInfo info = DB.ExecuteAndGetInstance<PlatPreferenceInfo>(sql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_PREFERENCE_GUID", DbType.String, preferenceGuid);
                // Read from LangContext on each call, so the same GUID can yield a different hint
                // text after the user's language changes.
                p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());  
            });

            #endregion

            return info;
        }

        /// <summary>
        /// 从IdataReader接受返回的值用于组合成PlatPreferenceInfo实体
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="info"></param>
        private void GetInfoByReader(IDataReader dr, PlatPreferenceInfo info)
        {
            // Copies one reader row into info; columns are read by name, so a column renamed in
            // any of the SELECTs here breaks this mapper.
            info.PreferenceGuid = dr["F_PREFERENCE_GUID"].ToString();
            
            info.SectionID = dr["F_SECTION_ID"].ToString();

            info.CatgGuid = dr["F_CATG_GUID"].ToString();
            info.IsEnum = Convert.ToBoolean(dr["F_IS_ENUM"]);
            info.PreferenceKey = dr["F_PREFERENCE_KEY"].ToString();
            info.PreferenceDefaultValue = dr["F_PREFERENCE_DEFAULT_VALUE"].ToString();
            // F_VALUE comes from the joined language table and is stored as the localized
            // PreferenceHimt text.
            info.PreferenceHimt = dr["F_VALUE"].ToString();
            // DBNull.ToString() returns an empty string, so a NULL bound becomes null instead of
            // reaching Convert.ToInt32; a stored 10 becomes the int 10.
            if (!string.IsNullOrEmpty(dr["F_PREFERENCE_MAX_VALUE"].ToString()))
            {
                info.PreferenceMaxValue = Convert.ToInt32(dr["F_PREFERENCE_MAX_VALUE"]);
            }
            else
            {
                info.PreferenceMaxValue = null;
            }
            // Same empty-to-null rule as the maximum, applied to the lower bound.
            if (!string.IsNullOrEmpty(dr["F_PREFERENCE_MIN_VALUE"].ToString()))
            {
                info.PreferenceMinValue = Convert.ToInt32(dr["F_PREFERENCE_MIN_VALUE"]);
            }
            else
            {
                info.PreferenceMinValue = null;
            }
            
            info.PreferenceValue = dr["F_PREFERENCE_VALUE"].ToString();
            // Converted with Convert.ToInt32, so this column must hold a value convertible to an
            // integer.
            info.PreferenceValueType = Convert.ToInt32(dr["F_PREFERENCE_VALUE_TYPE"]);
        }
         /// <summary>
         /// Lighter overload used when the element type is PreferenceItem; it fills only key and
         /// value even though the query selects every column.
         /// </summary>
         private void GetInfoByReader(IDataReader dr, PreferenceItem info)
        {
            info.key= dr["F_PREFERENCE_KEY"].ToString();
            info.value= dr["F_PREFERENCE_VALUE"].ToString();
        }
        #endregion

        #region 通过平台偏好项的分组GUID散列查询所有实体

        /// <summary>
        /// 通过平台偏好项的分组GUID散列查询所有实体
        /// </summary>
        /// <param name="catgGuid"></param>
        /// <returns></returns> 
        public IList<PlatPreferenceInfo> GetListPlatPreferenceInfo(string catgGuid)
        {
            // Same column list and join as the single-row reads, filtered by category GUID, so one
            // call can return many preferences.
            string sql = @"SELECT F_PREFERENCE_GUID,B.F_VALUE,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE,F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_VALUE,F_PREFERENCE_DEFAULT_VALUE FROM T_PREF_PLAT_PREFERENCE  A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "' where F_CATG_GUID =:F_CATG_GUID and F_LANG_ID=:F_LANG_ID";

            #region 业务逻辑

            // Each returned row is mapped into its own PlatPreferenceInfo by GetInfoByReader; the
            // List is returned through the IList signature.
            List<PlatPreferenceInfo> list = DB.ExecuteAndGetInstanceList<PlatPreferenceInfo>(sql, GetInfoByReader, p =>
             {
                 p.AddWithValue("F_CATG_GUID", DbType.String, catgGuid);
                 p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
             });

            #endregion

            return list;
        }

        #endregion

        #region 通过平台偏好项的SectionID及Key值查询实体

        /// <summary>
        /// 通过平台偏好项的SectionID及Key值查询实体
        /// </summary>
        /// <param name="sectionID"></param>
        /// <param name="preferenceKey"></param>
        /// <returns></returns> 
        public PlatPreferenceInfo GetSinglePlatPreferenceInfoBySectionID(string sectionID, string preferenceKey)
        {
            // Section ID plus key narrows the match to a single preference within a section.
            string sql = @"SELECT F_PREFERENCE_GUID,B.F_VALUE,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE,F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_VALUE,F_PREFERENCE_DEFAULT_VALUE FROM  T_PREF_PLAT_PREFERENCE  A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "' where F_SECTION_ID =:F_SECTION_ID and F_PREFERENCE_KEY=:F_PREFERENCE_KEY and F_LANG_ID=:F_LANG_ID";

            #region 业务逻辑

            PlatPreferenceInfo info = DB.ExecuteAndGetInstance<PlatPreferenceInfo>(sql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_SECTION_ID", DbType.String, sectionID);
                p.AddWithValue("F_PREFERENCE_KEY", DbType.String, preferenceKey);
                p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
            });

            #endregion

            return info;
        }

        /// <summary>
        /// 通过平台偏好项的SectionID查询实体
        /// </summary>
        /// <param name="sectionID"></param>
        /// <returns></returns> 
        public PlatPreferenceInfo GetPlatPreferenceInfoBySectionID(string sectionID)
        {
            // Filters by section only, unlike GetSinglePlatPreferenceInfoBySectionID, yet asks DB
            // for a single instance; GetListPlatPreferenceInfoBySectionID runs the same SQL to get
            // all rows.
            string sql = @"SELECT F_PREFERENCE_GUID,B.F_VALUE,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE,F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_VALUE,F_PREFERENCE_DEFAULT_VALUE FROM T_PREF_PLAT_PREFERENCE  A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "' where F_SECTION_ID =:F_SECTION_ID  and F_LANG_ID=:F_LANG_ID";

            #region 业务逻辑

            PlatPreferenceInfo info = DB.ExecuteAndGetInstance<PlatPreferenceInfo>(sql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_SECTION_ID", DbType.String, sectionID);
                p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
            });

            #endregion

            return info;
        }
        /// <summary>
        /// Runs the same SQL as GetListPlatPreferenceInfoBySectionID but maps each row to a
        /// PreferenceItem key and value pair.
        /// </summary>
        public List<PreferenceItem> GetListPlatPreferenceItemBySectionID(string sectionID)
        {
            string sql = @"SELECT F_PREFERENCE_GUID,B.F_VALUE,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE,F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_VALUE,F_PREFERENCE_DEFAULT_VALUE FROM T_PREF_PLAT_PREFERENCE  A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "' where F_SECTION_ID =:F_SECTION_ID  and F_LANG_ID=:F_LANG_ID";

            #region 业务逻辑

            // The PreferenceItem type argument selects the key/value overload of GetInfoByReader.
            List<PreferenceItem> info = DB.ExecuteAndGetInstanceList<PreferenceItem>(sql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_SECTION_ID", DbType.String, sectionID);
                p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
            });

            #endregion

            return info;
        }
        #endregion

        /// <summary>
        /// 通过平台偏好项的SectionID查询所有实体
        /// </summary>
        /// <param name="sectionID"></param>
        /// <returns></returns> 
        public IList<PlatPreferenceInfo> GetListPlatPreferenceInfoBySectionID(string sectionID)
        {
            // Same SQL as GetPlatPreferenceInfoBySectionID; here every matching row is collected
            // into the list.
            string sql = @"SELECT F_PREFERENCE_GUID,B.F_VALUE,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE,F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_VALUE,F_PREFERENCE_DEFAULT_VALUE FROM T_PREF_PLAT_PREFERENCE  A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "' where F_SECTION_ID =:F_SECTION_ID  and F_LANG_ID=:F_LANG_ID";

            #region 业务逻辑

            List<PlatPreferenceInfo> list = DB.ExecuteAndGetInstanceList<PlatPreferenceInfo>(sql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_SECTION_ID", DbType.String, sectionID);
                p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
            });

            #endregion

            return list;
        }

        /// <summary>
        /// Matches on both GUID and key, so a GUID whose stored key differs from preferenceKey
        /// gives no match.
        /// </summary>
        public PlatPreferenceInfo GetSinglePlatPreferenceInfoByGuidAndKey(string preferenceGuid, string preferenceKey)
        {
            string sql = @"SELECT F_PREFERENCE_GUID,B.F_VALUE,F_SECTION_ID,F_CATG_GUID,F_PREFERENCE_KEY,F_PREFERENCE_VALUE_TYPE,F_PREFERENCE_MAX_VALUE,F_PREFERENCE_MIN_VALUE,F_IS_ENUM,F_PREFERENCE_VALUE,F_PREFERENCE_DEFAULT_VALUE FROM T_PREF_PLAT_PREFERENCE  A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_PREFERENCE_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "' where F_PREFERENCE_GUID =:F_PREFERENCE_GUID and F_PREFERENCE_KEY=:F_PREFERENCE_KEY and F_LANG_ID=:F_LANG_ID";

            #region 业务逻辑          
            PlatPreferenceInfo info = DB.ExecuteAndGetInstance<PlatPreferenceInfo>(sql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_PREFERENCE_GUID", DbType.String, preferenceGuid);
                p.AddWithValue("F_PREFERENCE_KEY", DbType.String, preferenceKey);
                p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
            });

            #endregion

            return info;
        }

        #endregion


    }
}
