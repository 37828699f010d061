/*
 * Reads user preference entities through a shared DAL.UserPreference instance and saves them. Most
 * methods pass their arguments unchanged to one DAL query and return its entity or list. The
 * one-argument GetUserPreferenceValue instead goes through the UserPreferenceValue class and
 * unwraps PreferenceValue. Lookups are by preference GUID, GUID plus key, category GUID, or user
 * ID with section ID and optionally a key.
 */
using System.Collections.Generic;
using VALRELIO.Services.Preference.Model;
using VALRELIO.Services.Preference.DAL;

namespace VALRELIO.Services.Preference.Bll
{
	public class UserPreference
	{
		
		/// <summary>
		/// Built once at type initialisation and shared by every static method here.
		/// </summary>
		public static readonly DAL.UserPreference UserDal = new DAL.UserPreference();       

		/// <summary>
		/// 通过偏好设置的全局唯一GUID，获取用户偏好值
		/// </summary>
		/// <param name="preferenceGuid">偏好设置的全局唯一GUID</param>
		/// <returns>偏好设置值</returns>
		public static string GetUserPreferenceValue(string preferenceGuid)
		{
			// Uses UserPreferenceValue rather than UserDal, so this value comes from a different
			// DAL class than the entity lookups below.
			UserPreferenceValueInfo userValueInfo = UserPreferenceValue.GetSinglePreferenceValue(preferenceGuid);
			if (userValueInfo != null)
			{
				return userValueInfo.PreferenceValue;
			}
			// With no stored value the result is "", which looks the same as a stored empty
			// string.
			return "";
		}

		/// <summary>
		/// 通过偏好设置的全局唯一GUID和偏好Key，获取用户偏好单条值
		/// </summary>
		/// <param name="preferenceGuid">偏好设置的全局唯一GUID</param>
		/// <param name="preferencekey">偏好设置KEY</param>
		public static UserPreferenceInfo GetUserPreferenceValue(string preferenceGuid, string preferencekey)
		{
			return UserDal.GetSingleUserPreferenceInfoByGuidAndKey(preferenceGuid, preferencekey);
		}

		/// <summary>
		/// 通过偏好分类GUID，获取指定偏好分类下的所有偏好集合
		/// </summary>
		/// <param name="catgGuid">偏好分类GUID</param>
		/// <returns>用户偏好设置实体集合</returns>
		public static IList<UserPreferenceInfo> GetListUserPreferenceByCatgGuid(string catgGuid)
		{
			return UserDal.GetListUserPreferenceInfo(catgGuid);
		}
		
		/// <summary>
		/// 通过偏好设置的全局唯一GUID，获取用户的偏好设置实体
		/// </summary>
		/// <param name="preferenceGuid">偏好设置的全局唯一GUID</param>
		/// <returns>一个偏好设置的实体</returns>
		public static UserPreferenceInfo GetSingleUserPreferenceInfoByGuid(string preferenceGuid)
		{
			return UserDal.GetSingleUserPreferenceInfoByGuid(preferenceGuid);
		}

		/// <summary>
		/// 通过用户ID和偏好设置所在的分节ID获取用户偏好设置
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <param name="sectionID">偏好设置所在的分节ID</param>
		/// <returns>用户偏好设置实体</returns>
		public static UserPreferenceInfo GetUserPreferenceBySectionID(string userID, string sectionID)
		{
			return UserDal.GetUserPreferenceInfoBySectionID(userID, sectionID);
			
		}

		/// <summary>
		/// 通过用户ID和偏好设置所在的分节ID获取用户偏好设置集合
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <param name="sectionID">偏好设置所在的分节ID</param>
		/// <returns>用户偏好设置实体集合</returns>
		public static IList<UserPreferenceInfo> GetListUserPreferenceBySectionID(string userID, string sectionID)
		{
			return UserDal.GetListUserPreferenceInfoBySectionID(userID, sectionID);

		}

		/// <summary>
		/// 通过用户ID和偏好设置所在的分节ID和偏好设置KEY
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <param name="sectionID">偏好设置所在的分节ID</param>
		/// <param name="preferencekey">偏好设置KEY</param>
		/// <returns>用户偏好设置实体</returns>
		public static UserPreferenceInfo GetUserPreferenceByGuid(string userID, string sectionID, string preferencekey)
		{
			// Despite the method name, no GUID is involved. The user ID, section ID and key go to
			// the DAL's section-based single lookup.
			return UserDal.GetSingleUserPreferenceInfoBySectionID(userID, sectionID, preferencekey);

		}

		/// <summary>
		/// 通过偏好设置所在的分节ID和偏好设置KEY
		/// </summary>
		/// <param name="sectionID">偏好设置所在的分节ID</param>
		/// <param name="preferencekey">偏好设置KEY</param>
		/// <returns>一个用户偏好设置的实体</returns>
		public static UserPreferenceInfo GetSingleUserPreferenceInfoBySectionIDandKey(string sectionID, string preferencekey)
		{
			return UserDal.GetSingleUserPreferenceInfoBySectionIDAndKey(sectionID, preferencekey);

		}

		public static bool Update(UserPreferenceInfo info)
		{
			// A null entity is answered with false before reaching the DAL. Otherwise the DAL's
			// own success flag is returned.
			if (info != null)
			{
				return UserDal.Update(info);
			}
			return false;
		}
	}
}
