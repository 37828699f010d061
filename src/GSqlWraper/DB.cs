using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.Sqlite;

namespace VALRELIO.Services.GSqlWraper
{
    /// <summary>
    /// Runs the data layer's SQL on the host's database through Microsoft.Data.Sqlite; each call
    /// opens its own connection and closes it before returning.
    /// </summary>
    public static class DB
    {
        /// <summary>
        /// Set once by the host before the first call, for example "Data Source=prefs.db".
        /// </summary>
        public static string ConnectionString { get; set; }

        /// <summary>
        /// 查询并为每一行生成一个实体
        /// </summary>
        /// <returns>实体集合，无匹配行时为空集合</returns>
        public static List<T> ExecuteAndGetInstanceList<T>(string sql, RecordMapper<T> mapper, Action<IParameterSet> setParameters) where T : new()
        {
            return Read(sql, mapper, setParameters, int.MaxValue);
        }

        /// <summary>
        /// 查询并由第一行生成实体
        /// </summary>
        /// <returns>第一行的实体，无匹配行时为null</returns>
        public static T ExecuteAndGetInstance<T>(string sql, RecordMapper<T> mapper, Action<IParameterSet> setParameters) where T : class, new()
        {
            List<T> list = Read(sql, mapper, setParameters, 1);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 执行更新或插入
        /// </summary>
        /// <returns>受影响的行数</returns>
        public static int ExecuteNonQuery(string sql, Action<IParameterSet> setParameters)
        {
            using (SqliteConnection conn = new SqliteConnection(ConnectionString))
            using (SqliteCommand cmd = CreateCommand(conn, sql, setParameters))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        private static List<T> Read<T>(string sql, RecordMapper<T> mapper, Action<IParameterSet> setParameters, int maxRows) where T : new()
        {
            List<T> list = new List<T>();
            using (SqliteConnection conn = new SqliteConnection(ConnectionString))
            using (SqliteCommand cmd = CreateCommand(conn, sql, setParameters))
            using (SqliteDataReader dr = cmd.ExecuteReader())
            {
                while (list.Count < maxRows && dr.Read())
                {
                    T info = new T();
                    mapper(dr, info);
                    list.Add(info);
                }
            }
            return list;
        }

        private static SqliteCommand CreateCommand(SqliteConnection conn, string sql, Action<IParameterSet> setParameters)
        {
            conn.Open();
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            setParameters(new ParameterSet(cmd));
            return cmd;
        }

        private class ParameterSet : IParameterSet
        {
            private readonly SqliteCommand _Command;

            public ParameterSet(SqliteCommand command)
            {
                _Command = command;
            }

            public void AddWithValue(string name, DbType dbType, object value)
            {
                // The SQL names each parameter :NAME; a null value goes in as the database's NULL.
                _Command.Parameters.Add(new SqliteParameter(":" + name, value ?? DBNull.Value) { DbType = dbType });
            }
        }
    }
}
