/*
 * Runs SQL Server commands for callers that pass the connection string on every call. ExecuteSql,
 * GetSingle and Query each open their own connection, attach the given parameters, run the command
 * and dispose connection and command before returning, so nothing is kept between calls. GetMaxID
 * and Exists are built on GetSingle, which turns both an empty result and a database NULL into
 * null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace Elvetra.IOT3.DBUtility
{
    /// <summary>
    /// 数据访问基础类(基于SQLServer),每次调用打开并关闭一个连接
    /// </summary>
    public static class DbHelperSQL
    {
        /// <summary>
        /// 得到最大ID
        /// </summary>
        public static int GetMaxID(string FieldName, string TableName, string connectionString)
        {
            // The field and table names are joined into the SQL text rather than passed as
            // parameters. For example, max over an empty table yields NULL, which GetSingle
            // returns as null and this method returns as 0.
            object obj = GetSingle("select max(" + FieldName + ") from " + TableName, connectionString);
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }

        /// <summary>
        /// 判断是否存在记录(SQL得到的数目不为0)
        /// </summary>
        public static bool Exists(string strSql, string connectionString, params SqlParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, connectionString, cmdParms);
            // A count query returning 3 gives true, while 0 or no row gives false. A non-numeric
            // first column makes Convert.ToInt32 throw.
            return obj != null && Convert.ToInt32(obj) != 0;
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, string connectionString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                cmd.Parameters.AddRange(cmdParms);
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询语句，返回第一行第一列(没有记录或为DBNull时返回null)
        /// </summary>
        public static object GetSingle(string SQLString, string connectionString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                cmd.Parameters.AddRange(cmdParms);
                connection.Open();
                object obj = cmd.ExecuteScalar();
                if (obj == null || obj == DBNull.Value)
                {
                    return null;
                }
                return obj;
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString, string connectionString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                cmd.Parameters.AddRange(cmdParms);
                DataSet ds = new DataSet();
                // The connection is not opened here because SqlDataAdapter.Fill opens a closed
                // connection itself and closes it again afterwards. The first result lands in a
                // table named ds, which is also Tables[0].
                new SqlDataAdapter(cmd).Fill(ds, "ds");
                return ds;
            }
        }
    }
}
