/*
 * Static helpers that run raw SQL text either on a new connection from DBConfig.ConnectionString
 * or on a caller's SqlTransaction; each pair of overloads differs only in that choice. GetMaxValue
 * builds a MAX query over a column cast to INT and can turn the result into the next free number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Core.DataAccess
{
    public class DBUtils
    {
        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（int）。
        /// </summary>
        public static int ExecuteCount(string cmdText)
        {
            int total;

            // The scalar is unboxed directly to int, so the query must return an int value; a NULL
            // or bigint result makes the cast throw.
            total = (int)SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, cmdText);

            return total;
        }
        //执行一条计算查询结果语句，返回查询结果（int）。
        public static int ExecuteCount(string cmdText, SqlTransaction trans)
        {
            int total = (int)SQLHelper.ExecuteScalar(trans, CommandType.Text, cmdText);
            return total;
        }
        //执行Sql语句ExecuteDataSet方法
        public static DataSet ExecuteDataSet(string cmdText)
        {
            return SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText);
        }
        //执行Sql语句ExecuteDataSet方法
        public static DataSet ExecuteDataSet(string cmdText, SqlTransaction trans)
        {
            return SQLHelper.ExecuteDataset(trans, CommandType.Text, cmdText);
        }
        //执行Sql语句 ExecuteNonQuery 方法 返回影响的行数
        public static int ExecuteNonQuery(string cmdText)
        {
            return SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, cmdText);
        }
        //执行Sql语句ExecuteNonQuery方法
        public static int ExecuteNonQuery(string cmdText, SqlTransaction trans)
        {
            return SQLHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText);
        }

        /// <summary>
        /// 获得当前表的字段最大值。
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="colName">字段名</param>
        /// <param name="autoGetNextValue">是否返回最大值加1</param>
        /// <returns>最大值或可用的下一个号码</returns>
        public static int GetMaxValue(string tableName, string colName, bool autoGetNextValue)
        {
            int returnValue = 0;//最终可用值

            // For example, tableName "Orders" and colName "Order_No" give SELECT MAX(CAST(Order_No
            // as INT)) FROM Orders, with both names spliced in as given.
            string SQL = "SELECT MAX(CAST(" + colName + " as INT)) FROM " + tableName;

            object obj = SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, SQL);
            // An empty table yields NULL, which leaves returnValue at 0. With a maximum of 41 the
            // result is 42 when autoGetNextValue is set and 41 otherwise. At int.MaxValue the
            // default unchecked addition wraps to int.MinValue.
            if (obj != null && obj != DBNull.Value)
            {
                if (autoGetNextValue)
                {
                    returnValue = (int)obj + 1;
                }
                else
                {
                    returnValue = (int)obj;//最终可用值
                }
            }

            // Turns a 0 result into 1 only when the next value is wanted, so an empty table and a
            // maximum of -1 both give 1. Without autoGetNextValue, an empty table and a maximum of
            // 0 both return 0.
            if (returnValue == 0)
            {
                if (autoGetNextValue)
                {
                    returnValue = 1;//最终可用值=开始值 正常始于 1
                }
            }
            return returnValue;
        }
        /// <summary>
        /// 获得当前表的字段最大值。
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="colName">字段名</param>
        /// <param name="sqlFilter">SQL条件过滤</param>
        /// <param name="autoGetNextValue">是否返回最大值加1</param>
        /// <returns>最大值或可用的下一个号码</returns>
        public static int GetMaxValue(string tableName, string colName, string sqlFilter,bool autoGetNextValue)
        {
            int returnValue = 0;//最终可用值

            string SQL = "SELECT MAX(CAST(" + colName + " as INT)) FROM " + tableName;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The filter follows a bare WHERE, so it is expected without its own WHERE
                // keyword.
                SQL = SQL + " WHERE " + sqlFilter;
            }

            object obj = SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, SQL);
            if (obj != null && obj != DBNull.Value)
            {
                if (autoGetNextValue)
                {
                    returnValue = (int)obj + 1;
                }
                else
                {
                    returnValue = (int)obj;//最终可用值
                }
            }

            if (returnValue == 0)
            {
                if (autoGetNextValue)
                {
                    returnValue = 1;//最终可用值=开始值 正常始于 1
                }
            }
            return returnValue;
        }
    }
}
