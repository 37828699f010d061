using System;

namespace VALRELIO.Services.Preference.Model
{
    /// <summary>
    /// 用户偏好属性类
    /// 读取栏目用户偏好
    /// </summary>		
    public class UserPreferenceInfo
    {
        /// <summary>
        /// 偏好ID
        /// </summary>		
        public string PreferenceGuid
        {
            // Links a user value row to its platform definition; SetValue copies it onto the value
            // record it saves.
            get;
            set;
        }
        
        /// <summary>
        /// 栏目ID
        /// </summary>		
        public string SectionID
        {
            get;
            set;
        }

        /// <summary>
        /// 所属分类GUID
        /// </summary>		
        public string CatgGuid
        {
            get;
            set;
        }
        /// <summary>
        /// 配置项
        /// </summary>		
        public string PreferenceKey
        {
            get;
            set;
        }
        /// <summary>
        /// 配置项数据类型
        /// </summary>		
        public string PreferenceHimt
        {
            get;
            set;
        }
        /// <summary>
        /// 配置项输入框类型
        /// 0=TextBox=NULL
        /// 1=DropDownList=NULL
        /// 2=RadioGroup=表示下拉的项
        /// 3=CheckGroup=表示下拉的项
        /// </summary>		
        public Int32 PreferenceValueType
        {
            get;
            set;
        }
        /// <summary>
        /// 配置项最大值
        /// </summary>		
        public Int32? PreferenceMaxValue
        {
            get;
            set;
        }
        /// <summary>
        /// 配置项最小值
        /// </summary>		
        public Int32? PreferenceMinValue
        {
            get;
            set;
        }
        /// <summary>
        /// 是否枚举值
        /// </summary>		
        public Boolean IsEnum
        {
            get;
            set;
        }
        /// <summary>
        /// 配置项默认值
        /// </summary>		
        public string PreferenceDefaultValue
        {
            get;
            set;
        }
        /// <summary>
        /// 用户ID
        /// </summary>		
        public string UserID
        {
            // Empty string when no stored value row was joined.
            get;
            set;
        }
        /// <summary>
        /// 配置项用户值
        /// </summary>		
        public string PreferenceValue
        {
            // The user's own value, kept apart from PreferenceDefaultValue; SectionPreferences
            // reads this one.
            get;
            set;
        }
    }
}
