using System;
using System.Collections.Generic;

namespace VALRELIO.Services.Preference
{
	/// <summary>
	/// Per-user view of one section's preferences; read and write go through the user and section
	/// it was created for.
	/// </summary>
	public interface IUserPreference
	{
		#region Methods
		/// <summary>
		/// 获取该分组的标识。
		/// </summary>
		String SectionID { get; }
		/// <summary>
		/// 获取用户ID
		/// </summary>
		String UserID { get; }
		/// <summary>
		/// 获取本用户的偏好值
		/// </summary>
		/// <param name="preferenceKey">偏好键</param>
		/// <returns>偏好值</returns>
		String GetValue(String preferenceKey);
		/// <summary>
		/// 获取或设置本用户的偏好值
		/// </summary>
		/// <param name="preferenceKey">偏好键</param>
		/// <returns>偏好值</returns>
		String this[String preferenceKey] { get; set; }

        /// <summary>
        /// Key-to-value map of this user's values in the section.
        /// </summary>
        Dictionary<String, String> SectionPreferences { get; }
 
		/// <summary>
		/// 用户设置偏好值
		/// </summary>
		/// <param name="preferenceKey">偏好键</param>
		/// <param name="value">偏好值</param>
		bool SetValue(String preferenceKey, String value);
		#endregion
	}
}
