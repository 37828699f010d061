using System.Data;

namespace VALRELIO.Services.GSqlWraper
{
    /// <summary>
    /// The parameters of one SQL command, filled in by the data layer.
    /// </summary>
    public interface IParameterSet
    {
        /// <summary>
        /// 添加SQL中以:NAME命名的参数
        /// </summary>
        /// <param name="name">参数名，不带冒号</param>
        /// <param name="dbType">参数类型</param>
        /// <param name="value">参数值，null存为数据库的NULL</param>
        void AddWithValue(string name, DbType dbType, object value);
    }
}
