/*
 * Stores and reads per-user values in T_PREF_USER_PREFERENCE_VALUE, where each row ties a
 * preference GUID to a user ID and a string value. Insert and Update report success as a positive
 * affected-row count. All read methods map rows through one shared GetInfoByReader into
 * UserPreferenceValueInfo. Lookups go by GUID and user, by GUID alone, or by section and key
 * through a join with the definition table T_PREF_USER_PREFERENCE.
 */
using System;
using System.Data;
using VALRELIO.Services.GSqlWraper;
using VALRELIO.Services.Preference.Model;

namespace VALRELIO.Services.Preference.DAL
{
  public  class UserPreferenceValue
    {
      #region 方法
      /// <summary>
      /// 新增一条数据
      /// </summary>
      public bool Insert(UserPreferenceValueInfo info)
      {
          // Writes a new row for the GUID/user pair without first checking whether that pair
          // already has one.
          string strSql = "INSERT INTO T_PREF_USER_PREFERENCE_VALUE" +
          "(F_PREFERENCE_GUID," +
          "F_USER_ID," +
          "F_PREFERENCE_VALUE)VALUES" +
          "(" +
          ":F_PREFERENCE_GUID," +
          ":F_USER_ID," +
          ":F_PREFERENCE_VALUE" +
          ")";
          // Returns false when no row was inserted; exceptions from ExecuteNonQuery are not caught
          // here and reach the caller.
          if (DB.ExecuteNonQuery(strSql, delegate(IParameterSet p)
          {
              p.AddWithValue("F_PREFERENCE_GUID", DbType.String, info.PreferenceGuid);
              p.AddWithValue("F_USER_ID", DbType.String, info.UserId);
              p.AddWithValue("F_PREFERENCE_VALUE", DbType.String, info.PreferenceValue);
          }) <= 0)
          {
              return false;
          }

          return true;
      }
      /// <summary>
      /// 根据模块偏好guid修改数据库记录
      /// </summary>
      public bool Update(UserPreferenceValueInfo info)
      {
          // Matches on both GUID and user, so only this user's value changes. A pair with no
          // stored row affects 0 rows and the method returns false, which is why a first value has
          // to go through Insert.
          string strSql = @" UPDATE T_PREF_USER_PREFERENCE_VALUE SET F_PREFERENCE_VALUE =:F_PREFERENCE_VALUE 
                                              WHERE F_PREFERENCE_GUID=:F_PREFERENCE_GUID 
                                               AND F_USER_ID=:F_USER_ID "
          ;
          if (DB.ExecuteNonQuery(strSql, delegate(IParameterSet p)
          {
              p.AddWithValue("F_PREFERENCE_GUID", DbType.String, info.PreferenceGuid);
              p.AddWithValue("F_USER_ID", DbType.String, info.UserId);
              p.AddWithValue("F_PREFERENCE_VALUE", DbType.String, info.PreferenceValue);

          }) <= 0)
          {
              return false;
          }

          return true;
      }
      /// <summary>
      /// 通过模块偏好guid和用户ID查找用户模块偏好
      /// </summary>
      /// <param name="userId">用户id</param>
      /// <param name="preferenceGuid">模块偏好guid</param>
      /// <returns></returns>
      public UserPreferenceValueInfo GetUserPreferenceValueByGuidAndKey(string userId, string preferenceGuid)
      {
          // Looks up the stored value of one user for one preference GUID.
          string strSql = "SELECT   F_PREFERENCE_GUID,F_USER_ID,F_PREFERENCE_VALUE " +
          " FROM T_PREF_USER_PREFERENCE_VALUE where F_PREFERENCE_GUID=:F_PREFERENCE_GUID and F_USER_ID=:F_USER_ID";
          UserPreferenceValueInfo info = DB.ExecuteAndGetInstance(strSql,

              new RecordMapper<UserPreferenceValueInfo>(GetInfoByReader),

              delegate(IParameterSet p)
              {
                  p.AddWithValue("F_PREFERENCE_GUID", DbType.String, preferenceGuid);
                  p.AddWithValue("F_USER_ID", DbType.String, userId);
              });

          return info;
      }

      /// <summary>
      /// 通过模块偏好guid 查找用户模块偏好
      /// </summary>
      /// <param name="preferenceGuid">模块偏好guid</param>
      /// <returns></returns>
      public UserPreferenceValueInfo GetUserPreferenceValueByGuid(  string preferenceGuid)
      {
          // No user filter: if several users stored values for the GUID, the returned instance
          // belongs to one of them, as chosen by ExecuteAndGetInstance.
          string strSql = "SELECT  F_PREFERENCE_GUID,F_USER_ID,F_PREFERENCE_VALUE " +
          " FROM T_PREF_USER_PREFERENCE_VALUE where F_PREFERENCE_GUID=:F_PREFERENCE_GUID";
          UserPreferenceValueInfo info = DB.ExecuteAndGetInstance(strSql,

              new RecordMapper<UserPreferenceValueInfo>(GetInfoByReader),

              delegate(IParameterSet p)
              {
                  p.AddWithValue("F_PREFERENCE_GUID", DbType.String, preferenceGuid);
             });

          return info;
      } 
      /// <summary>
      /// 模块id，key和userid查询
      /// </summary>
      /// <param name="userID">用户id</param>
      /// <param name="sectionID">栏位id</param>
      /// <param name="preferenceKey">用户偏好Key</param>
      /// <returns></returns>
      public UserPreferenceValueInfo GetSingleUserPreferenceValue(string userID,string sectionID,string preferenceKey)
      {
          // The INNER JOIN to the definition table lets callers name a section and key instead of
          // a GUID, so a value whose definition row is missing is never found. Here A is the value
          // table and U the definition table, the reverse of the aliases in UserPreference;
          // A.F_PREFERENCE_GUID is qualified because both tables have that column.
          string strSql = "SELECT a.F_PREFERENCE_GUID,F_USER_ID,F_PREFERENCE_VALUE " +
          " FROM T_PREF_USER_PREFERENCE_VALUE A  INNER join T_PREF_USER_PREFERENCE U  ON  A.F_PREFERENCE_GUID = U.F_PREFERENCE_GUID " +
"  where F_SECTION_ID=:F_SECTION_ID and F_PREFERENCE_KEY=:F_PREFERENCE_KEY and F_USER_ID=:F_USER_ID";
          UserPreferenceValueInfo info = DB.ExecuteAndGetInstance(strSql,

              new RecordMapper<UserPreferenceValueInfo>(GetInfoByReader),

              delegate(IParameterSet p)
              {
                  p.AddWithValue("F_SECTION_ID", DbType.String, sectionID);
                  p.AddWithValue("F_PREFERENCE_KEY", DbType.String, preferenceKey);
                  p.AddWithValue("F_USER_ID", DbType.String, userID);
              });

          return info;
      }

      #endregion

      #region 反射生成实体
      /// <summary>
      /// 反射datareader到实体
      /// </summary>
      /// <param name="dr">查询结果</param>
      /// <param name="info">实体</param>
      private void GetInfoByReader(IDataReader dr, UserPreferenceValueInfo info)
      {
          // With a null reader the instance keeps the field values it already had.
          if (dr != null)
          {
              info.PreferenceGuid = dr["F_PREFERENCE_GUID"].ToString();
              info.UserId = dr["F_USER_ID"].ToString();
              info.PreferenceValue = dr["F_PREFERENCE_VALUE"].ToString();
          }

      }

      #endregion
    }
}
