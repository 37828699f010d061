using System;
using System.Collections.Generic;
using VALRELIO.Services.Preference.Model;

namespace VALRELIO.Services.Preference
{
    /// <summary>
    /// 平台中某栏目的偏好设置接口。
    /// </summary>
    public interface IPlatPreference
    {
        /// <summary>
        /// 当前栏目的ID。一般情况下，栏目ID与偏好项的key不一样。
        /// </summary>
        String SectionID
        {
            get;
        }

        /// <summary>
        /// 获取指定偏好键的偏好值。
        /// </summary>
        /// <param name="preferenceKey">偏好键</param>
        String GetValue(String preferenceKey);

        /// <summary>
        /// 获取或设置指定偏好键的偏好值。
        /// </summary>
        /// <param name="preferenceKey">偏好键</param>
        String this[String preferenceKey]
        {
            get;
            set;
        }

        /// <summary>
        /// 设置偏好值
        /// </summary>
        /// <param name="preferenceKey">偏好键</param>
        /// <param name="value">偏好值</param>
        bool SetValue(String preferenceKey, String value);

        /// <summary>
        /// Unlike the user interface, returns full preference items rather than a key-to-value map.
        /// </summary>
        List<PreferenceItem> SectionPreferences
        {
            get;
        }
    }
}
