/*
 * Lists all preference sections; every read of List calls Section.GetListAllSectionInfo.
 */
using System.Collections.Generic;
using VALRELIO.Services.Preference.Model;
using VALRELIO.Services.Preference.Bll;

namespace VALRELIO.Services.Preference
{
    public class LocalAllPreferenceSections : IAllPreferenceSections
    {
        public List<PreferenceSection> List
        {
            get { return Section.GetListAllSectionInfo(); }
        }
    }
}
