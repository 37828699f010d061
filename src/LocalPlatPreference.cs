/*
 * Platform-level preferences of one section. The constructor loads the section's
 * PlatPreferenceInfo once, and every later read, write and list call goes through PlatPreference
 * using the SectionID taken from it.
 */
using System.Collections.Generic;
using VALRELIO.Services.Preference.Model;
using VALRELIO.Services.Preference.Bll;

namespace VALRELIO.Services.Preference
{
    public class LocalPlatPreference: IPlatPreference 
    {
        /// <summary>
        /// Null after the internal constructor or when no section matched; SectionID then returns
        /// an empty string, which is passed to every later lookup.
        /// </summary>
        PlatPreferenceInfo _PlatPref = null;
        internal LocalPlatPreference()
        {

        }
        public LocalPlatPreference(string sectionID)
        {
            _PlatPref = PlatPreference.GetPlatPreferenceBySectionID(sectionID);
        }

        public string SectionID
        {
            get {
                if (_PlatPref != null)
                    return _PlatPref.SectionID;
                return "";
            }
        }

        public string GetValue(string preferenceKey)
        {
            return PlatPreference.GetPlatPreferenceValue(SectionID, preferenceKey);
        }

        public string this[string preferenceKey]
        {
            get { return GetValue(preferenceKey); }
            set { SetValue(preferenceKey, value); }
        }

        public bool SetValue(string preferenceKey, string value)
        {
            // A key not defined for the section is not created: SetValue returns false, and the
            // indexer setter discards that result.
            PlatPreferenceInfo platSectionPreferInfo = PlatPreference.GetPlatPreferenceBySectionIDandKey(SectionID, preferenceKey);
            if (platSectionPreferInfo != null)
            {
                platSectionPreferInfo.PreferenceValue = value;
                return PlatPreference.Update(platSectionPreferInfo);
            }
            return false;
        }

        /// <summary>
        /// for UI binding
        /// </summary>
        public List<PreferenceItem> SectionPreferences
        {
            get { return PlatPreference.GetListPreferenceItemBySectionID(SectionID); }
        }
    }
}
