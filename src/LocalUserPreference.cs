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
        /// Replaced in the constructor by the lookup result, which may be null; every member below
        /// checks it before use.
        /// </summary>
        private UserPreferenceInfo _UserPref = new UserPreferenceInfo();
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
            // If the lookup finds nothing, SectionID and UserID fall back to empty strings and
            // SetValue returns false.
            _UserPref = Bll.UserPreference.GetUserPreferenceBySectionID(userID, sectionID);
        }

        /// <summary>
        /// 栏目ID
        /// </summary>
        public string SectionID
        {
            get
            {
                if (_UserPref != null)
                {
                    return _UserPref.SectionID;
                }
                return "";
            }
            
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserID
        {
            get
            {
                if (_UserPref != null)
                {
                    return _UserPref.UserID;
                }
                return "";
            }
        }

        /// <summary>
        /// 获取本用户的偏好值
        /// </summary>
        /// <param name="preferenceKey">偏好键</param>
        /// <returns>偏好值</returns>
        public String GetValue(String preferenceKey)
        {
            // Uses the properties rather than the field, so a missing user preference queries with
            // empty user and section IDs instead of throwing.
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
            // Looks up the preference by section and key only, with no user ID, and reads its
            // UserID below to choose between insert and update.
            UserPreferenceInfo userpref = Bll.UserPreference.GetSingleUserPreferenceInfoBySectionIDandKey(this.SectionID, preferenceKey);
            if (this._UserPref != null)
            {
                _UserPrefValue.PreferenceGuid = userpref.PreferenceGuid;
                _UserPrefValue.PreferenceValue = value;
                _UserPrefValue.UserId = UserID;
                // An empty UserID on the looked-up row means no stored value for it yet, so a new
                // row is inserted; any other value updates the existing row.
                if (userpref.UserID == "")
                {
                    return Bll.UserPreferenceValue.Insert(_UserPrefValue);
                }
                else
                {
                    return Bll.UserPreferenceValue.Update(_UserPrefValue);
                }
                
            }
            // Reached only when the constructor's lookup returned null.
            return false;

        }
        /// <summary>
        /// 使用必须查询获取栏目用户偏好列表
        /// </summary>
        public Dictionary<String, String> SectionPreferences
        {
            get
            {
                Dictionary<string, string> dir = new Dictionary<string, string>();
                // Queried again on every read, so two reads can differ if values change in
                // between.
                var uses = Bll.UserPreference.GetListUserPreferenceBySectionID(UserID, SectionID);
                if (uses.Count > 0)
                {
                    foreach (UserPreferenceInfo u in uses)
                    {
                        // Dictionary.Add throws ArgumentException on a duplicate key and
                        // ArgumentNullException on a null key, so each preference key must appear
                        // once and be non-null within a section.
                        dir.Add(u.PreferenceKey, u.PreferenceValue);
                    }
                }
                return dir;
            }
        }
    }
}
