/*
 * Static helpers that run raw SQL text through SQLHelper, either against the module connection
 * string or on a caller's SqlTransaction, plus GetMaxValue, which reads the largest integer value
 * of a column either as it is or as the next number to use. No parameters are bound anywhere, so
 * callers pass complete SQL text.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Utils;


namespace PRINENOR.Modules.Membershop.API.DataAccess
{
    public class DBUtils
    {

        #region 执行相关
        public static int ExecuteCount(string cmdText)
        {
            // The first column of the first row is cast straight to int, so the query must return
            // an int such as COUNT(*); a NULL, bigint or missing result makes the cast throw.
            int returnValue = (int)SQLHelper.ExecuteScalar(Config.DBConfig.ConnectionString, CommandType.Text, cmdText);
            return returnValue;
        }

        public static int ExecuteCount(string cmdText,SqlTransaction trans)
        {
            // Runs on the transaction's connection, so it sees changes made earlier in that
            // transaction that are not yet committed.
            int returnValue = (int)SQLHelper.ExecuteScalar(trans, CommandType.Text, cmdText);
            return returnValue;
        }

        public static DataSet ExecuteDataSet(string cmdText)
        {
            return SQLHelper.ExecuteDataset(Config.DBConfig.ConnectionString, CommandType.Text, cmdText);
        }

        public static DataSet ExecuteDataSet(string cmdText,SqlTransaction trans)
        {
            return SQLHelper.ExecuteDataset(trans, CommandType.Text, cmdText);
        }
        /// <param name="cmdText">Sql命令行</param>
        public static int ExecuteNonQuery(string cmdText)
        {
            return SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, cmdText);
        }

        /// <param name="cmdText">Sql命令行</param>
        public static int ExecuteNonQuery(string cmdText, SqlTransaction trans)
        {
            return SQLHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText);
        }

        #endregion

        /// <summary>
        /// 获得表指定字段的最大值（主要用于获得从1开台的主键的最大值）
        /// </summary>
        /// <param name="tableName">表名，如:Users</param>
        /// <param name="colName">字段名,如:Uid</param>
        /// <param name="autoGetNextValue">自动获得下一个值，如表中最大值是3，则返回3+1=4</param>
        /// <returns>如果表中没有数据，则无论是否使用了自动获得下一个，则返回0（因为使用语句：SELECT MAX(Uid) FROM Users，得到的是NULL，因此返回0），否知自动根据情况返回</returns>
        public static int GetMaxValue(string tableName, string colName, bool autoGetNextValue)
        {
            int returnValue = 0;
            // The CAST makes text-typed values compare as numbers: with '9' and '10' stored, the
            // result is 10, not '9'. A value that cannot convert to INT makes the query fail.
            string selectText = "SELECT MAX(CAST(" + colName + " as INT)) FROM " + tableName;
            object obj = SQLHelper.ExecuteScalar(Config.DBConfig.ConnectionString, CommandType.Text, selectText);
            // MAX over an empty table, or over rows where every value is NULL, returns DBNull, and
            // this branch is skipped so returnValue stays 0.
            if (obj != null && obj != DBNull.Value)
            {
                if (autoGetNextValue)
                {
                    returnValue = (int)obj + 1;
                }
                else
                {
                    returnValue = (int)obj;
                }
            }
            // Traces: empty table gives 0 without autoGetNextValue and 1 with it; maximum 3 gives
            // 3 or 4; maximum -1 with autoGetNextValue gives 0, which this step then turns into 1.
            if (returnValue == 0)
            {
                if (autoGetNextValue)
                {
                    returnValue = 1;
                }
            }
            return returnValue;
        }


        /// <summary>
        /// 获得表指定字段的最大值（主要用于获得从1开台的主键的最大值）
        /// </summary>
        /// <param name="tableName">表名，如:Users</param>
        /// <param name="colName">字段名,如:Uid</param>
        /// <param name="autoGetNextValue">自动获得下一个值，如表中最大值是3，则返回3+1=4</param>
        /// <returns>如果表中没有数据，则无论是否使用了自动获得下一个，则返回0（因为使用语句：SELECT MAX(Uid) FROM Users，得到的是NULL，因此返回0），否知自动根据情况返回</returns>
        public static int GetMaxValue(string tableName, string colName, string sqlFilter, bool autoGetNextValue)
        {
            int returnValue = 0;
            string selectText = "SELECT MAX(CAST(" + colName + " as INT)) FROM " + tableName;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The filter is added directly after WHERE, so it must not begin with WHERE
                // itself; no 1=1 is added here.
                selectText += " WHERE " + sqlFilter;
            }
            object obj = SQLHelper.ExecuteScalar(Config.DBConfig.ConnectionString, CommandType.Text, selectText);
            if (obj != null && obj != DBNull.Value)
            {
                if (autoGetNextValue)
                {
                    returnValue = (int)obj + 1;
                }
                else
                {
                    returnValue = (int)obj;
                }
            }
            if (returnValue == 0)
            {
                if (autoGetNextValue)
                {
                    // As in the overload without a filter, an empty or all-NULL match with
                    // autoGetNextValue set gives 1.
                    returnValue = 1;
                }
            }
            return returnValue;
        }
    }
}
