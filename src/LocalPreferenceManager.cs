/*
 * Factory for the local implementations of the three preference interfaces; each call constructs a
 * new object and nothing is cached.
 */
namespace VALRELIO.Services.Preference
{
    public class LocalPreferenceManager
    {
        static public IPlatPreference GetPlatPreference(string sectionID)
        {
            return new LocalPlatPreference(sectionID);
        }

        static public IAllPreferenceSections GetAllPreferenceSections()
        {
            return new LocalAllPreferenceSections();
        }

        static public IUserPreference GetUserPreference(string userID, string sectionID)
        {
            return new LocalUserPreference(userID, sectionID);
        }
    }
}
