/*
 * Serializable record for one preference category: its GUID, name, hint, display order, owning
 * section, parent category GUID and visibility flag.
 */
using System;

namespace VALRELIO.Services.Preference.Model
{
    [Serializable]
    public class CategoryInfo
    {
        /// <summary>
        /// 组GUID
        /// </summary>		
        public string CatgGuid
        {
            get;
            set;
        }
        /// <summary>
        /// 组名
        /// </summary>		
        public string CatgName
        {
            get;
            set;
        }
        public string CatgHimt
        {
            get;
            set;
        }
        public int DispOrder
        {
            get;
            set;
        }
        public string SectionID
        {
            get;
            set;
        }
        /// <summary>
        /// 父组GUID
        /// </summary>		
        public string ParentCatgGuid
        {
            get;
            set;
        }
        /// <summary>
        /// 是否显示
        /// </summary>		
        public bool IsShow
        {
            get;
            set;
        }
        /// <summary>
        /// 所属栏目名称
        /// </summary>		
        public string SectionName
        {
            get
            {
                // Computed on every read and never stored: it looks up the section by SectionID
                // through Bll.Section.GetSingleSectionInfo and returns that section's SectionName,
                // so there is no setter.
                return VALRELIO.Services.Preference.Bll.Section.GetSingleSectionInfo(this.SectionID).SectionName;
            }
        }
    }
}
