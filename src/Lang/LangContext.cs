using System.Globalization;

namespace VALRELIO.Services.Lang
{
    /// <summary>
    /// The current user's language, as the data layer binds it to F_LANG_ID.
    /// </summary>
    public static class LangContext
    {
        /// <summary>
        /// LCID of the current UI culture (1033 for en-US, 2052 for zh-CN); a host sets
        /// CultureInfo.CurrentUICulture for its user.
        /// </summary>
        public static int CurrentUserPreferenceLanguageID
        {
            get { return CultureInfo.CurrentUICulture.LCID; }
        }
    }
}
