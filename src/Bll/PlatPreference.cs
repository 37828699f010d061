/*
 * Reads platform-wide preference entries through one shared DAL.PlatPreference instance and saves
 * them back. Lookups come in two shapes. Some return the entity or list straight from the DAL.
 * Others unwrap PreferenceValue and turn a missing row into an empty string. Entries can be found
 * by GUID, by GUID plus key, by section ID plus key, by section ID alone, or by category GUID.
 */
using System;
using System.Collections.Generic;
using VALRELIO.Services.Preference.Model;
using VALRELIO.Services.Preference.DAL;

namespace VALRELIO.Services.Preference.Bll
{
	public class PlatPreference
	{
		/// <summary>
		/// Created once when the type is initialised. Because the field is public, it is shared by
		/// every static method here and by any outside code.
		/// </summary>
		public static readonly DAL.PlatPreference PlatDal = new DAL.PlatPreference();
		/// <summary>
		/// 通过偏好设置全局唯一的GUID，获取偏好值
		/// </summary>
		/// <param name="preferenceGuid">偏好设置全局唯一的GUID</param>
		/// <returns>默认值</returns>
		public static string GetPlatPreferenceValue(string preferenceGuid)
		{
			// Goes through the entity lookup below instead of the DAL directly, so both paths run
			// the same query.
			PlatPreferenceInfo info = GetSinglePlatPreferenceInfoByGuid(preferenceGuid);
			if (info == null)
			{
				// A missing preference and a stored empty value both come back as "", so callers
				// cannot tell them apart from this result.
				return "";
			}
			else
			{
				return info.PreferenceValue;
			}
		}

		/// <summary>
		/// 通过偏好设置所在的分节ID，和偏好设置Key获取偏好值
		/// </summary>
		/// <param name="sectionID">偏好设置所在的分节ID</param>
		/// <param name="preferencekey">偏好设置KEY</param>
		/// <returns>默认值</returns>
		public static string GetPlatPreferenceValue(string sectionID, string preferencekey)
		{
			// Same fallback as the GUID overload: a null entity yields an empty string.
			PlatPreferenceInfo info = PlatDal.GetSinglePlatPreferenceInfoBySectionID(sectionID, preferencekey);
			if (info != null)
			{
				return info.PreferenceValue;
			}
			return "";
		}

		/// <summary>
		/// 通过偏好设置所在的分节ID，和偏好设置Key获取偏好值
		/// </summary>
		/// <param name="sectionID">偏好设置所在的分节ID</param>
		/// <param name="preferencekey">偏好设置KEY</param>
		/// <returns>默认值</returns>
		public static PlatPreferenceInfo GetPlatPreferenceBySectionIDandKey(string sectionID, string preferencekey)
		{
			return PlatDal.GetSinglePlatPreferenceInfoBySectionID(sectionID, preferencekey);
		}

		/// <summary>
		/// 通过偏好设置全局唯一的GUID和偏好键获取偏好值
		/// </summary>
		/// <param name="preferenceGuid">偏好设置全局唯一的GUID</param>
		/// <param name="preferencekey">偏好设置KEY</param>
		/// <returns>默认值</returns>
		public static string GetSinglePlatPreferenceValue(string preferenceGuid, string preferencekey)
		{
			PlatPreferenceInfo info = PlatDal.GetSinglePlatPreferenceInfoByGuidAndKey(preferenceGuid, preferencekey);
			if (info != null)
			{
				return info.PreferenceValue;
			}
			return "";
		}

		/// <summary>
		/// 通过偏好设置所在的分节ID 获取偏好值
		/// </summary>
		/// <param name="sectionID">偏好设置所在的分节ID</param>
		/// <returns>偏好设置的值</returns>
		[Obsolete("此方法弃用,不用偏好值,改为字典")]
		public static PlatPreferenceInfo GetPlatPreferenceBySectionID(string sectionID)
		{

			// The Obsolete attribute makes callers get a compiler warning, but the method still
			// returns one entity for the section.
			return PlatDal.GetPlatPreferenceInfoBySectionID(sectionID);
		}

		/// <summary>
		/// 通过偏好设置所在的分节ID，获取平台偏好设置集合
		/// </summary>
		/// <param name="sectionID">偏好设置所在的分节ID</param>
		/// <returns>平台偏好设置实体集合</returns>
		public static IList<PlatPreferenceInfo> GetListPlatPreferenceBySectionID(string sectionID)
		{
			return PlatDal.GetListPlatPreferenceInfoBySectionID(sectionID);
		}

		/// <summary>
		/// 通过偏好设置所在的分节ID
		/// </summary>
		/// <param name="sectionID">偏好设置所在的分节ID</param>
		/// <returns>平台偏好设置实体集合</returns>
		public static List<PreferenceItem> GetListPreferenceItemBySectionID(string sectionID)
		{
			return PlatDal.GetListPlatPreferenceItemBySectionID(sectionID);
		}
		/// <summary>
		/// 获取单个平台偏好设置实体  
		/// </summary>
		/// <param name="preferenceGuid">偏好设置GUID</param>
		/// <returns>一个平台偏好设置的实体</returns>		
		public static PlatPreferenceInfo GetSinglePlatPreferenceInfoByGuid(string preferenceGuid)
		{
			return PlatDal.GetSinglePlatPreferenceInfoByGuid(preferenceGuid);

		}

		/// <summary>
		/// 偏好分类GUID，获取指定偏好分类下的所有偏好集合
		/// </summary>
		/// <param name="catgGuid">偏好分类GUID</param>
		/// <returns>平台偏好设置实体集合</returns>
		public static IList<PlatPreferenceInfo> GetListPlatPreferenceByCatgGuid(string catgGuid)
		{
			return PlatDal.GetListPlatPreferenceInfo(catgGuid);
		}

		/// <summary>
		/// 保存
		/// </summary>
		/// <param name="info">平台设置</param>
		/// <returns>是否保存成功</returns>
		public static bool Update(PlatPreferenceInfo info)
		{
			// A null entity is answered with false here, so the DAL's Update is called only with a
			// non-null argument. Otherwise its boolean result is passed through unchanged.
			if (info != null)
			{
				return PlatDal.Update(info);
			}
			return false; 
		}
        
	}
}
