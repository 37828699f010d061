/*
 * Returns the selectable values of one preference by passing its GUID straight to a shared
 * DAL.PreferenceValueSelect instance.
 */
using System.Collections.Generic;
using VALRELIO.Services.Preference.Model;
using VALRELIO.Services.Preference.DAL;

namespace VALRELIO.Services.Preference.Bll
{
	public class PreferenceValueSelect
	{
		/// <summary>
		/// Public and static, so one instance serves every caller.
		/// </summary>
		public static readonly DAL.PreferenceValueSelect PlatDal = new DAL.PreferenceValueSelect();
		/// <summary>
		/// 通过偏好设置可被选的值
		/// </summary>
		/// <param name="PreferenceGuid">偏好设置GUID</param>
		/// <returns>偏好设置可被选的值</returns>
		public static IList<PreferenceValueSelectInfo> GetPreferenceSelectValue(string PreferenceGuid)
		{
			return PlatDal.GetPreferenceValueSelectInfoByGuid(PreferenceGuid);
		}
	}
}
