/*
 * Loads the selectable option rows of one platform preference from T_PREF_PREFERENCE_SELECT,
 * mapping each row by column name into a PreferenceValueSelectInfo through GetInfoByReader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Services.Preference.Model;
using System.Data;
using VALRELIO.Services.GSqlWraper;

namespace VALRELIO.Services.Preference.DAL
{
    public class PreferenceValueSelect
    {
        #region 查询操作

        #region 通过平台偏好项的Guid查询其下级实体集合

        /// <summary>
        /// 通过平台偏好项的Guid查询其下级实体集合
        /// </summary>
        /// <param name="preferenceGuid"></param>
        /// <returns></returns>
        public IList<PreferenceValueSelectInfo> GetPreferenceValueSelectInfoByGuid(string preferenceGuid)
        {
            // Rows are sorted ascending on the option value; if that column is textual, values
            // compare as strings, so 10 comes before 9.
            string sql = "select F_PREFERENCE_SELECT_GUID,F_PREFERENCE_GUID,F_PREFERENCE_SELECT_VALUE from T_PREF_PREFERENCE_SELECT  where F_PREFERENCE_GUID=:F_PREFERENCE_GUID   ORDER BY F_PREFERENCE_SELECT_VALUE ASC ";

            #region 业务逻辑

            // The preference GUID is bound as a parameter, and each returned row becomes one list
            // entry.
            List<PreferenceValueSelectInfo> list = DB.ExecuteAndGetInstanceList<PreferenceValueSelectInfo>(sql, GetInfoByReader, p =>
            {
                p.AddWithValue("F_PREFERENCE_GUID", DbType.String, preferenceGuid);
            });

            #endregion

            return list;

        }

        /// <summary>
        /// 从IdataReader接受返回的值用于组合成PreferenceValueSelectInfo实体
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="info"></param>
        private void GetInfoByReader(IDataReader dr, PreferenceValueSelectInfo info)
        {
            // All three columns are turned into strings; a NULL becomes an empty string because
            // DBNull.ToString() returns empty.
            info.PreferenceSelectGuid = dr["F_PREFERENCE_SELECT_GUID"].ToString();
            info.PreferenceGuid = dr["F_PREFERENCE_GUID"].ToString();
            info.PreferenceSelectValue = dr["F_PREFERENCE_SELECT_VALUE"].ToString();
        }
        #endregion

        #endregion
    }
}
