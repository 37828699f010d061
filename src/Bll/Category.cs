using System.Collections.Generic;
using VALRELIO.Services.Preference.Model;
using VALRELIO.Services.Preference.DAL;

namespace VALRELIO.Services.Preference.Bll
{
	/// <summary>
	/// 偏好分类类
	/// </summary>
	public class Category
	{
		
		/// <summary>
		/// One shared data access instance serves every caller; it holds no per-call state beyond
		/// the fixed resource domain, so sharing it across threads relies on the query helper being
		/// stateless.
		/// </summary>
		private static readonly DAL.Category catgDAL = new DAL.Category();        

		/// <summary>
		/// 通过偏好分类GUID获取实体
		/// </summary>
		/// <param name="guid">偏好分类GUID</param>
		/// <returns>偏好分类实体</returns>
		public static CategoryInfo GetSingleByGuid(string guid)
		{
			// Returns whatever the data layer returns; when no shown category matches the GUID in
			// the current user's language, that is the helper's empty result rather than an
			// exception here.
			return catgDAL.GetSinlgeByGuid(guid);
		}
        
		/// <summary>
		/// 通过父节点偏好分类GUID，获取该节点下所有子节点 
		/// </summary>
		/// <param name="parentGuid">父节点偏好分类GUID</param>
		/// <returns>偏好分类实体集合</returns>
		public static IList<CategoryInfo> GetChildrenByParentCatGuid(string parentGuid)
		{
			return catgDAL.GetChildrenByParentCatGuid(parentGuid);
		}
		
		/// <summary>
		/// 通过偏好分类节编号，获取该节下所有子节点，相当于从根节点开始
		/// </summary>
		/// <param name="sectionID">偏好分类节编号</param>
		/// <returns>偏好分类实体集合</returns>
		public static IList<CategoryInfo> GetChildrenSectionID(string sectionID)
		{
			// Only categories whose section ID matches are returned, including nested ones, not
			// just top-level nodes, because the query filters on section alone and ignores the
			// parent GUID.
			return catgDAL.GetChildrenBySectionID(sectionID);
		}
	}
}
