using System.Collections.Generic;

namespace VALRELIO.Services.Preference
{
    /// <summary>
    /// 所有栏目集合接口
    /// </summary>
    public interface IAllPreferenceSections
    {
        /// <summary>
        /// 栏目列表
        /// </summary>
        List<PreferenceSection> List { get; }
    }
}
