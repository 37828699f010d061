using System;
using System.Collections.Generic;
using VALRELIO.Services.Preference.Model;


namespace VALRELIO.Services.Preference
{
    /// <summary>
    /// 栏目中某用户的偏好设置
    /// </summary>
    public class LocalUserPreference
        : IUserPreference
    {

        /// <summary>
        /// The user and section given to the constructor; a user with no stored value yet keeps
        /// them too, so that a first value can be stored.
        /// </summary>
        string _UserID;
        string _SectionID;
        /// <summary>
        /// A single reused instance: each SetValue call overwrites all three fields before the
        /// save, so no value carries over between calls.
        /// </summary>
        private UserPreferenceValueInfo _UserPrefValue = new UserPreferenceValueInfo();
        
        /// <summary>
        /// 用户的偏好设置
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="sectionID">栏目ID</param>
        public LocalUserPreference(String userID, String sectionID)
        {
            _UserID = userID;
            _SectionID = sectionID;
        }

        /// <summary>
        /// 栏目ID
        /// </summary>
        public string SectionID
        {
            get { return _SectionID; }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserID
        {
            get { return _UserID; }
        }

        /// <summary>
        /// 获取本用户的偏好值
        /// </summary>
        /// <param name="preferenceKey">偏好键</param>
        /// <returns>偏好值</returns>
        public String GetValue(String preferenceKey)
        {
            return Bll.UserPreferenceValue.GetUserPreferenceValue(this.UserID,this.SectionID,preferenceKey);
        }

        /// <summary>
        /// 获取或设置本用户的偏好值
        /// </summary>
        /// <param name="preferenceKey">偏好键</param>
        /// <returns>偏好值</returns>
        public String this[String preferenceKey]
        {
            get
            {
                return GetValue(preferenceKey);
            }
            set
            {
                SetValue(preferenceKey, value);
            }
        }

        /// <summary>
        /// 用户设置偏好值
        /// </summary>
        /// <param name="preferenceKey">偏好键</param>
        /// <param name="value">偏好值</param>
        public bool SetValue(String preferenceKey, String value)
        {
            // Looks up the section's definition of the key; which user's values it joins does not
            // matter, only its PreferenceGuid is used.
            UserPreferenceInfo userpref = Bll.UserPreference.GetSingleUserPreferenceInfoBySectionIDandKey(this.SectionID, preferenceKey);
            if (userpref != null)
            {
                _UserPrefValue.PreferenceGuid = userpref.PreferenceGuid;
                _UserPrefValue.PreferenceValue = value;
                _UserPrefValue.UserId = UserID;
                // Without a stored value of this user for the preference a new row is inserted;
                // otherwise this user's row is updated.
                if (Bll.UserPreferenceValue.GetUserAllPreferenceValue(UserID, userpref.PreferenceGuid) == null)
                {
                    return Bll.UserPreferenceValue.Insert(_UserPrefValue);
                }
                else
                {
                    return Bll.UserPreferenceValue.Update(_UserPrefValue);
                }
                
            }
            // Reached when the section does not define the key.
            return false;

        }
        /// <summary>
        /// 使用必须查询获取栏目用户偏好列表
        /// </summary>
        public Dictionary<String, String> SectionPreferences
        {
            get
            {
                Dictionary<string, string> preferences = new Dictionary<string, string>();
                // Queried again on every read, so two reads can differ if values change in
                // between.
                var userPreferences = Bll.UserPreference.GetListUserPreferenceBySectionID(UserID, SectionID);
                if (userPreferences.Count > 0)
                {
                    foreach (UserPreferenceInfo u in userPreferences)
                    {
                        // Dictionary.Add throws ArgumentException on a duplicate key and
                        // ArgumentNullException on a null key, so each preference key must appear
                        // once and be non-null within a section.
                        preferences.Add(u.PreferenceKey, u.PreferenceValue);
                    }
                }
                return preferences;
            }
        }
    }
}
