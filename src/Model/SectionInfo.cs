/*
 * Exposes PreferenceSection under the Model namespace without adding any members.
 */
namespace VALRELIO.Services.Preference.Model
{
    public class SectionInfo
        :PreferenceSection
    {
        

    }
}
