/*
 * Static helpers that run raw SQL text through SQLHelper, either on a new connection from DBConfig
 * or inside a caller's SqlTransaction. They return a scalar cast to int, a DataSet, or an
 * affected-row count. GetMaxValue builds a MAX query from the given table and column names, with
 * an optional filter, and turns the result into either the current maximum or the next value to
 * use.
 */
using System;

using System.Data;
using System.Data.SqlClient;

using PRINENOR.Utils;
using Dalrora.CustomerCenter.ClassLibrary.Config;

namespace Dalrora.CustomerCenter.ClassLibrary.DataAccess
{
    public class DBUtils
    {
        /// <summary>
        /// 执行SQL语句（返回数值）
        /// </summary>
        /// <param name="cmdText">命令字符</param>
        /// <returns>结果值</returns>
        public static int ExecuteCount(string cmdText)
        {
            // The scalar is cast straight to int, so the first column must be int-typed; an empty
            // result or a NULL throws on the cast.
            int count = (int)SQLHelper.ExecuteScalar(DBConfig.ConnectionString
                , CommandType.Text
                , cmdText);

            return count;
        }

        /// <summary>
        /// 执行SQL语句（返回数值）
        /// </summary>
        /// <param name="cmdText">命令字符</param>
        /// <param name="trans">事务</param>
        /// <returns>结果值</returns>
        public static int ExecuteCount(string cmdText, SqlTransaction trans)
        {
            // Same as above, but it runs on the transaction's connection, so it sees that
            // transaction's uncommitted changes.
            int count = (int)SQLHelper.ExecuteScalar(trans
                , CommandType.Text
                , cmdText);

            return count;
        }

        /// <summary>
        /// 执行SQL语句（返回记录集）
        /// </summary>
        /// <param name="cmdText">命令字符</param>
        /// <returns>记录集</returns>
        public static DataSet ExecuteDataSet(string cmdText)
        {
            return SQLHelper.ExecuteDataset(DBConfig.ConnectionString
                                , CommandType.Text
                                , cmdText);
        }

        /// <summary>
        /// 执行SQL语句（返回记录集）
        /// </summary>
        /// <param name="cmdText">命令字符</param>
        /// <param name="trans">事务</param>
        /// <returns>记录集</returns>
        public static DataSet ExecuteDataSet(string cmdText, SqlTransaction trans)
        {
            return SQLHelper.ExecuteDataset(trans
                                , CommandType.Text
                                , cmdText);
        }

        /// <summary>
        /// 执行SQL语句（非查询）
        /// </summary>
        /// <param name="cmdText">命令字符</param>
        /// <returns>影响的行数</returns>
        public static int ExecuteNonQuery(string cmdText)
        {
            return SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString
                , CommandType.Text
                , cmdText);
        }

        /// <summary>
        /// 执行SQL语句（非查询）
        /// </summary>
        /// <param name="cmdText">命令字符</param>
        /// <param name="trans">事务</param>
        /// <returns>影响的行数</returns>
        public static int ExecuteNonQuery(string cmdText, SqlTransaction trans)
        {
            return SQLHelper.ExecuteNonQuery(trans
                , CommandType.Text
                , cmdText);
        }

        /// <summary>
        /// 获取数据表中数值类型字段的最大值
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="colName"></param>
        /// <param name="autoGetNextValue">是否自动返回下一个数值</param>
        /// <returns></returns>
        public static int GetMaxValue(string tableName, string colName, bool autoGetNextValue)
        {
            int maxVal = 0;
            // The CAST lets a text column holding numbers be compared as numbers; any value that
            // cannot convert makes the query fail.
            string cmdText = "SELECT MAX(CAST(" + colName + " as INT)) FROM " + tableName;
            object max = SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, cmdText);
            // MAX over no rows yields NULL, so an empty table leaves maxVal at 0.
            if (max != null && max != DBNull.Value)
            {
                if (autoGetNextValue)
                {
                    maxVal = (int)max + 1;
                }
                else
                {
                    maxVal = (int)max;
                }
            }

            // Example with autoGetNextValue true: stored values 3 and 7 give 8, and an empty table
            // gives 1 through this branch, as does a maximum of -1. With false, an empty table
            // returns 0.
            if (maxVal == 0)
            {
                if (autoGetNextValue)
                {
                    maxVal = 1;
                }
            }

            return maxVal;
        }

        /// <summary>
        /// 获取数据表中数值类型字段的最大值
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="colName"></param>
        /// <param name="sqlFilter"></param>
        /// <param name="autoGetNextValue">是否自动返回下一个数值</param>
        /// <returns></returns>
        public static int GetMaxValue(string tableName, string colName, string sqlFilter, bool autoGetNextValue)
        {
            int maxVal = 0;

            // Same logic as the three-argument overload, with the filter placed after WHERE; the
            // filter text is used exactly as given.
            string cmdText = "SELECT MAX(CAST(" + colName + " as INT)) FROM " + tableName;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                cmdText += " WHERE " + sqlFilter;
            }

            object max = SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, cmdText);
            if (max != null && max != DBNull.Value)
            {
                if (autoGetNextValue)
                {
                    maxVal = (int)max + 1;
                }
                else
                {
                    maxVal = (int)max;
                }
            }

            if (maxVal == 0)
            {
                if (autoGetNextValue)
                {
                    maxVal = 1;
                }
            }

            return maxVal;
        }
    } //end class
} //end namespace
