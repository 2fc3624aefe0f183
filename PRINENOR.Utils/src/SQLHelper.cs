/*
 * Static wrappers over SqlClient. Each execute method builds its command through PrepareCommand,
 * which opens the connection if needed and attaches the parameters, then runs it and clears the
 * parameter collection. Overloads taking a connection string open and close their own connection,
 * except ExecuteReader, which hands closing to the returned reader. Overloads taking a
 * SqlTransaction first pass it through CheckTransaction and run on its connection, leaving the
 * connection and the commit to the transaction's owner.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PRINENOR.Utils
{
    /// <summary>
    /// SQL Server 数据访问助手
    /// </summary>
    public static class SQLHelper
    {
        #region 参数

        /// <summary>
        /// 生成输入参数
        /// </summary>
        /// <param name="paramName">参数名</param>
        /// <param name="dbType">参数类型</param>
        /// <param name="value">参数值（null 转为 DBNull）</param>
        public static SqlParameter MakeInParam(string paramName, SqlDbType dbType, object value)
        {
            SqlParameter param = new SqlParameter(paramName, dbType);
            param.Direction = ParameterDirection.Input;
            // SqlClient treats a parameter whose Value is null as not supplied, so null is mapped
            // to DBNull to send an SQL NULL.
            param.Value = value ?? DBNull.Value;
            return param;
        }

        /// <summary>
        /// 生成输入参数（指定长度）
        /// </summary>
        public static SqlParameter MakeInParam(string paramName, SqlDbType dbType, int size, object value)
        {
            SqlParameter param = MakeInParam(paramName, dbType, value);
            // A size of 0 or less leaves Size unset, so SqlClient infers it from the value.
            if (size > 0)
                param.Size = size;
            return param;
        }

        #endregion

        #region 命令准备

        private static SqlCommand PrepareCommand(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            // Connections from the transaction overloads are already open; only a new one is
            // opened here.
            if (connection.State != ConnectionState.Open)
                connection.Open();

            SqlCommand cmd = new SqlCommand(commandText, connection);
            cmd.CommandType = commandType;
            cmd.Transaction = transaction;
            if (commandParameters != null)
            {
                foreach (SqlParameter p in commandParameters)
                {
                    // Null entries are skipped, so optional parameters can be passed as null. A
                    // null Value is mapped to DBNull as in MakeInParam, which also covers
                    // parameters built elsewhere.
                    if (p == null)
                        continue;
                    if (p.Value == null)
                        p.Value = DBNull.Value;
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        private static SqlTransaction CheckTransaction(SqlTransaction transaction)
        {
            if (transaction == null)
                throw new ArgumentNullException("transaction");
            // SqlTransaction.Connection becomes null once the transaction is committed or rolled
            // back, which is how a finished transaction is detected.
            if (transaction.Connection == null)
                throw new ArgumentException("事务已提交或回滚，请提供一个打开的事务。", "transaction");
            return transaction;
        }

        #endregion

        #region ExecuteNonQuery

        /// <summary>
        /// 执行命令（返回受影响的行数）
        /// </summary>
        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = PrepareCommand(conn, null, commandType, commandText, commandParameters);
                int rows = cmd.ExecuteNonQuery();
                // Clearing detaches the SqlParameter objects, since one parameter can belong to
                // only one command's collection. Without this, passing the same array to another
                // call throws ArgumentException.
                cmd.Parameters.Clear();
                return rows;
            }
        }

        /// <summary>
        /// 在事务中执行命令（返回受影响的行数）
        /// </summary>
        public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            CheckTransaction(transaction);
            SqlCommand cmd = PrepareCommand(transaction.Connection, transaction, commandType, commandText, commandParameters);
            int rows = cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
            return rows;
        }

        #endregion

        #region ExecuteDataset

        /// <summary>
        /// 执行命令（返回记录集）
        /// </summary>
        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                return Fill(PrepareCommand(conn, null, commandType, commandText, commandParameters), -1, -1);
            }
        }

        /// <summary>
        /// 执行命令（返回从 startRecord 起最多 maxRecords 条记录）
        /// </summary>
        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, int startRecord, int maxRecords)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                // This paged overload takes no parameters. For example, startRecord 20 and
                // maxRecords 10 load the 21st to 30th records into a table named Table, and the
                // adapter still reads and skips the first 20.
                return Fill(PrepareCommand(conn, null, commandType, commandText, null), startRecord, maxRecords);
            }
        }

        /// <summary>
        /// 在事务中执行命令（返回记录集）
        /// </summary>
        public static DataSet ExecuteDataset(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            CheckTransaction(transaction);
            // Runs on the transaction's connection and leaves it open, so more commands can run in
            // the same transaction.
            return Fill(PrepareCommand(transaction.Connection, transaction, commandType, commandText, commandParameters), -1, -1);
        }

        private static DataSet Fill(SqlCommand cmd, int startRecord, int maxRecords)
        {
            DataSet ds = new DataSet();
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                // The -1 passed by the other overloads selects a full Fill; any startRecord of 0
                // or more fills one page into the table named Table.
                if (startRecord >= 0)
                    da.Fill(ds, startRecord, maxRecords, "Table");
                else
                    da.Fill(ds);
            }
            cmd.Parameters.Clear();
            return ds;
        }

        #endregion

        #region ExecuteReader

        /// <summary>
        /// 执行命令（返回 DataReader，关闭 DataReader 时连接随之关闭）
        /// </summary>
        public static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            // No using block here: the connection must outlive this method, and
            // CommandBehavior.CloseConnection closes it when the reader is closed.
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                SqlCommand cmd = PrepareCommand(conn, null, commandType, commandText, commandParameters);
                SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return dr;
            }
            catch
            {
                // If opening or executing fails, no reader owns the connection yet, so it is
                // closed here before rethrowing.
                conn.Close();
                throw;
            }
        }

        #endregion

        #region ExecuteScalar

        /// <summary>
        /// 执行命令（返回第一行第一列）
        /// </summary>
        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = PrepareCommand(conn, null, commandType, commandText, commandParameters);
                // ExecuteScalar returns null when there is no row, and DBNull when the first cell
                // holds SQL NULL.
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return val;
            }
        }

        /// <summary>
        /// 在事务中执行命令（返回第一行第一列）
        /// </summary>
        public static object ExecuteScalar(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            CheckTransaction(transaction);
            SqlCommand cmd = PrepareCommand(transaction.Connection, transaction, commandType, commandText, commandParameters);
            object val = cmd.ExecuteScalar();
            cmd.Parameters.Clear();
            return val;
        }

        #endregion
    }
}
