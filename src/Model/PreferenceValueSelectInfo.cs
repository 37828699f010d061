/*
 * Serializable option row for a choice-type preference: its own GUID, the preference it belongs to
 * through PreferenceGuid, and the option value.
 */
using System;

namespace VALRELIO.Services.Preference.Model
{
    [Serializable]
    public class PreferenceValueSelectInfo
    {
        /// <summary>
        /// GUID
        /// </summary>		
        public string PreferenceSelectGuid
        {
            get;
            set;
        }
        /// <summary>
        /// 偏好设置GUID
        /// </summary>		
        public string PreferenceGuid
        {
            get;
            set;
        }
        /// <summary>
        /// 下拉选项值
        /// </summary>		
        public string PreferenceSelectValue
        {
            get;
            set;
        }
    }
}
