using System;

namespace VALRELIO.Services.Preference.Model
{
    /// <summary>
    /// 用户偏好属性类
    /// 设置用户偏好
    /// </summary>		
    [Serializable]
    public class UserPreferenceValueInfo
    {
        /// <summary>
        /// 偏好GUID
        /// </summary>		
        public string PreferenceGuid
        {
            // Must match an existing preference definition's GUID.
            get;
            set;
        }
        /// <summary>
        /// 用户ID
        /// </summary>		
        public string UserId
        {
            // Spelled UserId here, while the read model uses UserID.
            get;
            set;
        }
        /// <summary>
        /// 偏好用户值
        /// </summary>		
        public string PreferenceValue
        {
            // Stored as a string whatever the declared value type.
            get;
            set;
        }
    }
}
