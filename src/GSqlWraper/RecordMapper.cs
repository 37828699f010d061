using System.Data;

namespace VALRELIO.Services.GSqlWraper
{
    /// <summary>
    /// 把当前行的值写入实体
    /// </summary>
    /// <param name="dr">已定位到一行的IDataReader</param>
    /// <param name="info">为该行新建的实体</param>
    public delegate void RecordMapper<T>(IDataReader dr, T info);
}
