/*
 * Serializable platform-level definition of one preference item: its section and category, key,
 * hint, input control kind, optional numeric bounds, enum flag, and both a value and a default
 * value.
 */
using System;

namespace VALRELIO.Services.Preference.Model
{
    [Serializable]
    public class PlatPreferenceInfo
    {
        /// <summary>
        /// 偏好ID
        /// </summary>		
        public string PreferenceGuid
        {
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
            // Stored as a plain Int32 rather than the PreferenceValueType enum, whose members 1 to
            // 5 describe data types instead of input controls.
            get;
            set;
        }
        /// <summary>
        /// 配置项最大值
        /// </summary>		
        public Int32? PreferenceMaxValue
        {
            // Nullable, so an absent maximum is kept as null rather than as zero.
            get;
            set;
        }
        /// <summary>
        /// 配置项最小值
        /// </summary>		
        public Int32? PreferenceMinValue
        {
            // Nullable like the maximum, so zero stays a real lower bound.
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
        public string PreferenceValue
        {
            get;
            set;
        }
        /// <summary>
        /// Kept separate from PreferenceValue, so one item can carry both a value and a default.
        /// </summary>
        public string PreferenceDefaultValue
        {
            get;
            set;
        }
    }
}
