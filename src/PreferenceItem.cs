namespace VALRELIO.Services.Preference
{
    /// <summary>
    /// UI binding class
    /// </summary>
    public class PreferenceItem
    {
        /// <summary>
        /// Lowercase names are kept as they stand for binding.
        /// </summary>
        public string key { get; set; }

        public string value { get; set; }
    }
} 
