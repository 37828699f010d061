/*
 * Serves preference sections from DAL.Section as SectionInfo or PreferenceSection lists. It also
 * picks a single section out of the full list in memory.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Services.Preference.Model;
using VALRELIO.Services.Preference.DAL;

namespace VALRELIO.Services.Preference.Bll
{
	/// <summary>
	/// 偏好设置分节类
	/// </summary>
	public class Section
	{
        
		/// <summary>
		/// 偏好节数据访问对象
		/// </summary>
		public static readonly DAL.Section MainDal = new DAL.Section();        

		/// <summary>
		/// 获取系统所有偏好节的集合
		/// </summary>
		/// <returns>系统所有偏好节的集合</returns>
		public static List<SectionInfo> GetListSectionInfo()
		{
            
			return MainDal.GetListResSectionInfo();
		}

        /// <summary>
		/// 获取系统所有偏好节的集合
		/// </summary>
		/// <returns>系统所有偏好节的集合</returns>
		public static List<PreferenceSection> GetListAllSectionInfo()
		{
            
			return MainDal.GetListAllSectionInfo();
		}

		/// <summary>
		/// 通过偏好节的ID，获取偏好节实例
		/// </summary>
		/// <param name="sectionID">偏好节ID</param>
		/// <returns>一个偏好节的实例</returns>
		public static SectionInfo GetSingleSectionInfo(string sectionID)
		{
			// Loads every section and then filters. SingleOrDefault returns null when no ID
			// matches and throws InvalidOperationException if two entries share the ID.
			return MainDal.GetListResSectionInfo().SingleOrDefault(p=>p.SectionID==sectionID);
		}
	}
    
}
