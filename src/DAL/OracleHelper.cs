/*
 * Runs Oracle SQL against a given connection string, opening a fresh connection per call.
 * ExecuteReader hands ownership of the connection to the returned reader, while ExecuteNonQuery
 * opens, runs and closes in one step. ConnString supplies the site's configured string.
 */
using System.Configuration;
using System.Data;
using Oracle.ManagedDataAccess.Client;

namespace DAL
{
    /// <summary>
    /// 数据库访问帮助类
    /// </summary>
    public static class OracleHelper
    {
        /// <summary>
        /// 站点的连接串（web.config 的 typhoon）
        /// </summary>
        public static string ConnString
        {
            // Read from configuration on every access. A missing entry makes the indexer return
            // null, and this line then throws.
            get { return ConfigurationManager.ConnectionStrings["typhoon"].ConnectionString; }
        }

        /// <summary>
        /// 执行查询，返回的读取器释放时关闭连接
        /// </summary>
        public static OracleDataReader ExecuteReader(string sql, string connString, params OracleParameter[] paras)
        {
            OracleConnection conn = new OracleConnection(connString);
            try
            {
                conn.Open();
                // Disposing the command leaves the reader open. CloseConnection ties the
                // connection's lifetime to the reader, so callers must dispose the reader.
                using (OracleCommand cmd = new OracleCommand(sql, conn, paras))
                    return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // The connection is closed here only on failure; on success the reader owns it.
                conn.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 执行增删改，返回影响行数
        /// </summary>
        public static int ExecuteNonQuery(string sql, string connString, params OracleParameter[] paras)
        {
            // Each call uses its own connection, so separate calls never share a transaction.
            using (OracleConnection conn = new OracleConnection(connString))
            {
                conn.Open();
                using (OracleCommand cmd = new OracleCommand(sql, conn, paras))
                    return cmd.ExecuteNonQuery();
            }
        }
    }
}
