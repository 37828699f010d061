using System.Collections.Generic;
using VALRELIO.Services.Preference.Model;
using VALRELIO.Services.Preference.Bll;

namespace VALRELIO.Services.Preference
{
    internal class LocalUserPreference : IUserPreference
    {
        /// <summary>
        /// Stays null when built with the section-only constructor, and that null is passed on to
        /// every UserPref call.
        /// </summary>
        string _UserID = null;
        string _SectionID;

        
        public LocalUserPreference(string sectionID)
        {
            _SectionID = sectionID;
        }
        public LocalUserPreference(string userID, string sectionID)
        {
            _UserID = userID;
            _SectionID = sectionID;
        }

        public string SectionID
        {
            get { return _SectionID; }
        }

        public List<PreferenceItem> SectionPreferences
        {
            get { 
                return UserPref.GetUserPreference(_UserID, SectionID); 
            }
        }

        public string GetValue(string preferenceKey)
        {
            return UserPref.GetUserPreferenceValue(_UserID, SectionID, preferenceKey);
        }

        public string this[string preferenceKey]
        {
            get { return GetValue(preferenceKey); }
            // The setter discards SetValue's result, so a failed write through the indexer goes
            // unnoticed.
            set { SetValue(preferenceKey, value); }
        }

        public bool SetValue(string preferenceKey, string value)
        {
            // Success or failure is reported by UserPref; the indexer setter ignores it.
            return UserPref.SetUserPreference(_UserID, SectionID, preferenceKey, value);
        }
    }
} 
