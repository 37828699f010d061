/*
 * Reads and writes per-user preference values through one shared DAL.UserPreferenceValue instance.
 * Entity lookups return the DAL's UserPreferenceValueInfo as is. The string overloads of
 * GetUserPreferenceValue unwrap PreferenceValue and use "" when no entity comes back. Insert and
 * Update are separate calls, so the caller must know whether a row already exists.
 */
using VALRELIO.Services.Preference.Model;
using VALRELIO.Services.Preference.DAL;

namespace VALRELIO.Services.Preference.Bll
{
	public class UserPreferenceValue
	{
		
		public static readonly DAL.UserPreferenceValue UserDal = new DAL.UserPreferenceValue();
		/// <summary>
		/// 通过用户ID和标题ID，获取用户偏好值
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <param name="preferenceGuid">偏好设置的全局唯一GUID</param>
		/// <returns>偏好设置值</returns>
		public static UserPreferenceValueInfo GetUserAllPreferenceValue(string userID, string preferenceGuid)
		{
			// The user ID and preference GUID are passed, in that order, to the DAL's GuidAndKey
			// lookup.
			return UserDal.GetUserPreferenceValueByGuidAndKey(userID, preferenceGuid);
		}

		/// <summary>
		/// 通过标题ID，获取用户偏好值
		/// </summary>
		/// <param name="preferenceGuid">偏好设置的全局唯一GUID</param>
		/// <returns>偏好设置值</returns>
		public static UserPreferenceValueInfo GetSinglePreferenceValue(string preferenceGuid)
		{
			return UserDal.GetUserPreferenceValueByGuid(preferenceGuid);
		}

		/// <summary>
		/// 通过用户ID和偏好设置的全局唯一GUID，获取用户偏好值
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <param name="preferenceGuid">偏好设置的全局唯一GUID</param>
		/// <returns>偏好设置值</returns>
		public static string GetUserPreferenceValue(string userID, string preferenceGuid)
		{
			// Builds on GetUserAllPreferenceValue above, so both share the same DAL query.
			UserPreferenceValueInfo userValueInfo = GetUserAllPreferenceValue(userID, preferenceGuid);
			if (userValueInfo != null)
			{
				return userValueInfo.PreferenceValue;
			}
			return "";
		}

		/// <summary>
		/// 获取用户设置的指定节下的某项偏好的值
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <param name="sectionID">偏好设置所在的分节ID</param>
		/// <param name="preferencekey">偏好设置KEY</param>
		/// <returns>偏好设置值</returns>
		public static string GetUserPreferenceValue(string userID, string sectionID, string preferencekey)
		{
			// Calls the DAL directly with user, section and key, and uses the same "" fallback as
			// the two-argument overload.
			UserPreferenceValueInfo userValueInfo = UserDal.GetSingleUserPreferenceValue(userID, sectionID, preferencekey);
			if (userValueInfo != null)
			{
				return userValueInfo.PreferenceValue;
			}
			return "";
		}

		/// <summary>
		/// 保存
		/// </summary>
		/// <param name="info">用户偏好实体</param>
		/// <returns>是否保存成功</returns>
		public static bool Update(UserPreferenceValueInfo info)
		{
			if (info != null)
			{
				return UserDal.Update(info);
			}
			return false;
		}

		/// <summary>
		/// 保存
		/// </summary>
		/// <param name="info">用户偏好实体</param>
		/// <returns>是否保存成功</returns>
		public static bool Insert(UserPreferenceValueInfo info)
		{
			// Same null guard as Update: a null entity returns false and no insert is attempted.
			if (info != null)
			{
				return UserDal.Insert(info);
			}
			return false;
		}
	}
}
