/*
 * Loads preference sections from T_PREF_SECTION, joined to T_LANG_RESSTRING for name and hint text
 * in the current user preference language. The same SQL feeds two list methods that differ only in
 * result type, SectionInfo or PreferenceSection. A third method filters by section ID. Two
 * GetInfoByReader overloads copy the same four columns, and each call's element type decides which
 * one is used.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.Preference.Model;
using System.Data;
using VALRELIO.Services.Lang;

namespace VALRELIO.Services.Preference.DAL
{
	/// <summary>
	/// 偏好设置分节数据访问类
	/// </summary>
	public class Section
	{
		/// <summary>
		/// Same literal as in the category data class; it is spliced into each query as
		/// B.F_RESDOMAIN_ID.
		/// </summary>
		private readonly string resDomainGuid = "75F90837-E2F5-42B2-BE33-008045840622";

		/// <summary>
		/// 获取系统所有偏好节的集合
		/// </summary>
		/// <returns>偏好节集合</returns>
		public List<SectionInfo> GetListResSectionInfo()
		{
			// There is no ORDER BY, so F_DISP_ORDER is returned for the caller to sort on but does
			// not order the list.
			string sql = "SELECT F_SECTION_ID,B.F_VALUE,B.F_DESC,F_DISP_ORDER FROM T_PREF_SECTION A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_SECTION_ID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "' where F_LANG_ID=:F_LANG_ID";

			List<SectionInfo> infoList = GSqlWraper.DB.ExecuteAndGetInstanceList<SectionInfo>(sql, GetInfoByReader,
				delegate(GSqlWraper.IParameterSet p)
				{
                    p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
				});
			return infoList;
		}

        /// <summary>
		/// 获取系统所有偏好节的集合
		/// </summary>
		/// <returns>偏好节集合</returns>
		public List<PreferenceSection> GetListAllSectionInfo()
		{
			string sql = "SELECT F_SECTION_ID,B.F_VALUE,B.F_DESC,F_DISP_ORDER FROM T_PREF_SECTION A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_SECTION_ID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "' where F_LANG_ID=:F_LANG_ID";

			// The PreferenceSection type argument makes the GetInfoByReader method group bind to
			// the PreferenceSection overload.
			List<PreferenceSection> infoList = GSqlWraper.DB.ExecuteAndGetInstanceList<PreferenceSection>(sql, GetInfoByReader,
				delegate(GSqlWraper.IParameterSet p)
				{
                    p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
				});
			return infoList;
		}

		/// <summary>
		/// 通过偏好节的ID，获取偏好节
		/// </summary>
		/// <param name="sectionID">偏好节ID</param>
		/// <returns>一个偏好节的实例</returns>
		public SectionInfo GetSingleSectionInfo(string sectionID)
		{
			string sql = "SELECT F_SECTION_ID,B.F_VALUE,B.F_DESC,F_DISP_ORDER FROM T_PREF_SECTION A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_SECTION_ID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "'  where F_SECTION_ID=:F_SECTION_ID and F_LANG_ID=:F_LANG_ID";
			SectionInfo info = GSqlWraper.DB.ExecuteAndGetInstance<SectionInfo>(sql, GetInfoByReader,
				delegate(GSqlWraper.IParameterSet p)
				{
					p.AddWithValue("F_SECTION_ID", DbType.String, sectionID);
                    p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
				});
			return info;
		}

		/// <summary>
		/// 获取SectionInfo
		/// </summary>
		/// <param name="dr">IDataReader实例</param>
		/// <param name="info">SectionInfo实体</param>
		private void GetInfoByReader(IDataReader dr, SectionInfo info)
		{
			info.SectionID = dr["F_SECTION_ID"].ToString();
			// When the left join finds no string row, DBNull.ToString turns the name and hint into
			// "".
			info.SectionName = dr["F_VALUE"].ToString();
			info.SectionHint = dr["F_DESC"].ToString();
			// The value goes through ToString before Convert: "3" parses to 3, but a DBNull
			// becomes "" and Convert.ToInt32 then throws FormatException.
			info.DispOrder = Convert.ToInt32(dr["F_DISP_ORDER"].ToString());
		}

        /// <summary>
        /// 获取PreferenceSection
        /// </summary>
        /// <param name="dr">IDataReader实例</param>
        /// <param name="info">PreferenceSection实体</param>
        private void GetInfoByReader(IDataReader dr, PreferenceSection info)
        {
            // Mirrors the SectionInfo mapping, so a column change must be made in both overloads.
            info.SectionID = dr["F_SECTION_ID"].ToString();
            info.SectionName = dr["F_VALUE"].ToString();
            info.SectionHint = dr["F_DESC"].ToString();
            info.DispOrder = Convert.ToInt32(dr["F_DISP_ORDER"].ToString());
        }
	}
}
