/*
 * Static helpers that run SQL text built by the caller through SQLHelper. ExecuteCount,
 * ExecuteDataSet and ExecuteNonQuery each come as a pair, one running on DBConfig.ConnectionString
 * and one on a caller's SqlTransaction so the statement joins that transaction's work. GetMaxValue
 * builds a MAX query over a column cast to INT, optionally filtered, and returns either the
 * largest value or the next one, treating an empty result as 0, or 1 when the next value is
 * wanted.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;

namespace PRINENOR.Modules.Shop.Core.DataAccess
{
    public class DBUtils
    {
        /// <summary>
        /// 返回包含计算参数，参数应尽量简单
        /// </summary>
        public static int ExecuteCount(string cmdText)
        {
            object res = SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, cmdText);
            // The unboxing cast needs the first cell to be an SQL int; a NULL result or another
            // numeric type such as bigint makes it throw.
            return (int)res;
        }

        /// <summary>
        /// 返回包含计算参数,参数应尽量简单
        /// </summary>
        public static int ExecuteCount(string cmdText, SqlTransaction trans)
        {
            object res = SQLHelper.ExecuteScalar(trans, CommandType.Text, cmdText);
            // Same int requirement as the connection overload, but the query runs inside the
            // caller's transaction.
            return (int)res;
        }

        /// <summary>
        /// 执行指定数据库连接字符串的命令,返回DataSet.
        /// </summary>
        public static DataSet ExecuteDataSet(string cmdText)
        {
            return SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText);
        }

        /// <summary>
        /// 执行指定数据库连接字符串的命令,返回DataSet.
        /// </summary>
        public static DataSet ExecuteDataSet(string cmdText, SqlTransaction trans)
        {
            return SQLHelper.ExecuteDataset(trans, CommandType.Text, cmdText);
        }

        /// <summary>
        /// 执行指定数据库连接字符串的命令,返回影响的行数.
        /// </summary>
        public static int ExecuteNonQuery(string cmdText)
        {
            return SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, cmdText);
        }

        /// <summary>
        /// 执行指定数据库连接字符串的命令,返回影响的行数.
        /// </summary>
        public static int ExecuteNonQuery(string cmdText, SqlTransaction trans)
        {
            return SQLHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText);
        }

        /// <summary>
        /// 获取指定表格中指定列的最大值
        /// </summary>
        /// <param name="tableName">表格名称</param>
        /// <param name="colName">要进行统计的列</param>
        /// <param name="autoGetNextValue">是否自动获取下一个序列值</param>
        public static int GetMaxValue(string tableName, string colName, bool autoGetNextValue)
        {
            int newSeqValue = 0;

            // The CAST makes text columns compare as numbers: for values '9' and '10' MAX gives
            // 10, where a text comparison would give '9'.
            string cmdText = "SELECT MAX(CAST(" + colName + " as INT)) FROM " + tableName;
            object result = SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, cmdText);
            // MAX over no rows returns NULL, which arrives as DBNull.Value and leaves newSeqValue
            // at 0.
            if (result != null && result != DBNull.Value)
            {
                if (autoGetNextValue)
                {
                    newSeqValue = (int)result + 1;
                }
                else
                {
                    newSeqValue = (int)result;
                }
            }

            // Trace: a max of 5 gives 6 or 5; an empty table gives 1 or 0; a max of -1 with
            // autoGetNextValue first gives 0 and is then raised to 1.
            if (newSeqValue == 0)
            {
                if (autoGetNextValue)
                {
                    newSeqValue = 1;
                }
                else
                {
                    newSeqValue = 0;
                }
            }

            return newSeqValue;
        }

        /// <summary>
        /// 获取指定表格中指定列的最大值
        /// </summary>
        /// <param name="tableName">表格名称</param>
        /// <param name="colName">要进行统计的列</param>
        /// <param name="autoGetNextValue">是否自动获取下一个序列值</param>
        public static int GetMaxValue(string tableName, string colName, string sqlFilter, bool autoGetNextValue)
        {
            int newSeqValue = 0;

            string cmdText = "SELECT MAX(CAST(" + colName + " as INT)) FROM " + tableName;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // sqlFilter follows WHERE directly, so it must be a bare condition; unlike the
                // list queries in the commodity classes, it is not checked for a leading WHERE or
                // AND.
                cmdText += " WHERE " + sqlFilter;
            }
            object result = SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, cmdText);
            if (result != null && result != DBNull.Value)
            {
                if (autoGetNextValue)
                {
                    newSeqValue = (int)result + 1;
                }
                else
                {
                    newSeqValue = (int)result;
                }
            }
            if (newSeqValue == 0)
            {
                if (autoGetNextValue)
                {
                    newSeqValue = 1;
                }
                else
                {
                    newSeqValue = 0;
                }
            }
            return newSeqValue;
        }
    }
}
