/*
 * Plain section record with ID, name, hint and display order; the empty constructor leaves every
 * property at its default.
 */
using VALRELIO.Services.Preference;
using VALRELIO.Services.Preference.Model;

namespace VALRELIO.Services.Preference
{
	public class PreferenceSection
	{

		public string SectionID
		{
			get;
			set;
		}
		public string SectionName
		{
			get;
			set;
		}

		public string SectionHint
		{
			get;
			set;
		}
		public int DispOrder
		{
			get;
			set;
		}
		public PreferenceSection()
		{
		}
	}
}
