/*
 * Runs SQL against one connection string, opening a new connection for every call; CreateCommand
 * opens it and attaches the parameters for both public methods.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace Solredex.CC.SQLite
{
    public class SQLiteProvider
    {
        private string m_ConnectionString;

        public SQLiteProvider(string connectionString)
        {
            m_ConnectionString = connectionString;
        }

        /// <summary>
        /// 执行语句，返回受影响的行数
        /// </summary>
        public int ExecuteNonQuery(string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection connection = new SQLiteConnection(m_ConnectionString))
            using (SQLiteCommand command = CreateCommand(connection, sql, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询，关闭读取器时同时关闭连接
        /// </summary>
        public IDataReader ExecuteReader(string sql, params SQLiteParameter[] parameters)
        {
            // The connection is not disposed here: CloseConnection closes it when the reader is
            // closed, so callers must dispose the reader, as the tests do with using.
            SQLiteConnection connection = new SQLiteConnection(m_ConnectionString);
            return CreateCommand(connection, sql, parameters).ExecuteReader(CommandBehavior.CloseConnection);
        }

        private SQLiteCommand CreateCommand(SQLiteConnection connection, string sql, SQLiteParameter[] parameters)
        {
            connection.Open();
            SQLiteCommand command = new SQLiteCommand(sql, connection);
            // The params array is null only when a caller passes null explicitly.
            if (parameters != null)
            {
                command.Parameters.AddRange(parameters);
            }
            return command;
        }
    }
}
