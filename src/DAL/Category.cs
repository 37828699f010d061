/*
 * Loads preference categories from T_PREF_CATEGORY, joined to T_LANG_RESSTRING for display name
 * and description in the current user preference language. Four queries share one column list and
 * the GetInfoByReader mapper. They differ only in their filter: category GUID, parent GUID,
 * section ID, or none. Every query keeps only rows with F_IS_SHOW=1, so hidden categories never
 * reach callers. Parameters are bound through GSqlWraper delegates, while the resource-domain
 * value is a fixed literal spliced into the SQL text.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.Preference.Model;
using System.Data;
using VALRELIO.Services.Lang;

namespace VALRELIO.Services.Preference.DAL
{
	/// <summary>
	/// 偏好分类数据访问类
	/// </summary>
	public class Category
	{
		/// <summary>
		/// This constant is joined into every query as B.F_RESDOMAIN_ID and selects which set of
		/// resource strings supplies category names.
		/// </summary>
		private readonly string resDomainGuid= "75F90837-E2F5-42B2-BE33-008045840622";
		/// <summary>
		/// 通过偏好分类GUID获取实体
		/// </summary>
		/// <param name="catgGuid">偏好分类GUID</param>
		/// <returns>偏好分类实体</returns>
		public CategoryInfo GetSinlgeByGuid(string catgGuid)
		{
			string sql = "SELECT F_CATG_GUID,B.F_VALUE,B.F_DESC,F_DISP_ORDER ,F_SECTION_ID,F_PARENT_CATG_GUID,F_IS_SHOW FROM T_PREF_CATEGORY  A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_CATG_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "' where F_CATG_GUID=:F_CATG_GUID and F_LANG_ID=:F_LANG_ID and F_IS_SHOW=1 ";
			CategoryInfo info = GSqlWraper.DB.ExecuteAndGetInstance<CategoryInfo>(sql, GetInfoByReader, 
				delegate(GSqlWraper.IParameterSet p)
				{
     				p.AddWithValue("F_CATG_GUID", DbType.String, catgGuid);
                    // The language ID is read at call time, so the same GUID can give different
                    // CatgName text under different language contexts.
                    p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
				});
			return info;
		}

		/// <summary>
		/// 获取一个偏好分类的实体
		/// </summary>
		/// <param name="dr">IDataReader实例</param>
		/// <param name="info">偏好分类实体</param>
		private void GetInfoByReader(IDataReader dr, CategoryInfo info)
		{
			// If the reader is null, the info object keeps its default field values.
			if (dr != null)
			{
				info.CatgGuid = dr["F_CATG_GUID"].ToString();
				info.SectionID = dr["F_SECTION_ID"].ToString();
				info.ParentCatgGuid = dr["F_PARENT_CATG_GUID"].ToString();
				// F_VALUE and F_DESC come from the left-joined string table. A DBNull there
				// becomes "" through ToString.
				info.CatgName = dr["F_VALUE"].ToString();
				info.IsShow = Convert.ToBoolean(dr["F_IS_SHOW"]);
				// Convert.ToInt32 and Convert.ToBoolean throw InvalidCastException on DBNull, so
				// F_DISP_ORDER and F_IS_SHOW must be non-null in every row.
				info.DispOrder = Convert.ToInt32(dr["F_DISP_ORDER"]);
				info.CatgHimt = dr["F_DESC"].ToString();
			}
		}

		/// <summary>
		/// 通过父节点偏好分类GUID，获取该节点下所有子节点
		/// </summary>
		/// <param name="parentGuid">父节点偏好分类GUID</param>
		/// <returns>偏好分类实体集合</returns>
		public IList<CategoryInfo> GetChildrenByParentCatGuid(string parentGuid)
		{
			string sql = "SELECT F_CATG_GUID,B.F_VALUE,B.F_DESC,F_DISP_ORDER ,F_SECTION_ID,F_PARENT_CATG_GUID,F_IS_SHOW FROM T_PREF_CATEGORY  A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_CATG_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "'  where F_PARENT_CATG_GUID=:F_PARENT_CATG_GUID and F_LANG_ID=:F_LANG_ID and F_IS_SHOW=1";

			List<CategoryInfo> infoList = GSqlWraper.DB.ExecuteAndGetInstanceList<CategoryInfo>(sql, GetInfoByReader,
				delegate(GSqlWraper.IParameterSet p)
				{
					p.AddWithValue("F_PARENT_CATG_GUID", DbType.String, parentGuid);
                    p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
				});
			return infoList;
		}

		/// <summary>
		/// 通过偏好分类节编号，获取该节下所有子节点，相当于从根节点开始
		/// </summary>
		/// <param name="sectionID">偏好分类节编号</param>
		/// <returns>偏好分类实体集合</returns>
		public IList<CategoryInfo> GetChildrenBySectionID(string sectionID)
		{
			string sql = "SELECT F_CATG_GUID,B.F_VALUE,B.F_DESC,F_DISP_ORDER ,F_SECTION_ID,F_PARENT_CATG_GUID,F_IS_SHOW FROM T_PREF_CATEGORY  A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_CATG_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "'  where F_SECTION_ID=:F_SECTION_ID and F_LANG_ID=:F_LANG_ID and F_IS_SHOW=1";

			List<CategoryInfo> infoList = GSqlWraper.DB.ExecuteAndGetInstanceList<CategoryInfo>(sql, GetInfoByReader,
				delegate(GSqlWraper.IParameterSet p)
				{
					p.AddWithValue("F_SECTION_ID", DbType.String, sectionID);
                    p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
				});
			return infoList;
		}

		/// <summary>
		/// 获取所有显示的偏好分类
		/// </summary>
		/// <returns>偏好分类实体集合</returns>
		public IList<CategoryInfo> GetAllCategory()
		{
			// Same query with no GUID or section filter. It has no ORDER BY, so F_DISP_ORDER is
			// only returned for callers to sort on, and rows come in whatever order the database
			// yields.
			string sql = "SELECT F_CATG_GUID,B.F_VALUE,B.F_DESC,F_DISP_ORDER ,F_SECTION_ID,F_PARENT_CATG_GUID,F_IS_SHOW FROM T_PREF_CATEGORY  A LEFT JOIN  T_LANG_RESSTRING B   ON A.F_CATG_GUID=B.F_STRINGID and  B.F_RESDOMAIN_ID= '" + resDomainGuid + "' where F_LANG_ID=:F_LANG_ID and F_IS_SHOW=1";

			List<CategoryInfo> infoList = GSqlWraper.DB.ExecuteAndGetInstanceList<CategoryInfo>(sql, GetInfoByReader,
				delegate(GSqlWraper.IParameterSet p)
				{
					p.AddWithValue("F_LANG_ID", DbType.String, LangContext.CurrentUserPreferenceLanguageID.ToString());
				});
			return infoList;
		}
	}
}
