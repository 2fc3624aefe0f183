/*
 * Static wrappers over SQLHelper that run plain SQL text. ExecuteCount, ExecuteDataSet and
 * ExecuteNonQuery each have two overloads: one opens work on DBConfig.ConnectionString and the
 * other runs inside a caller's SqlTransaction. GetMaxValue always uses the connection string. It
 * builds a SELECT MAX by string concatenation and can return the next value after the maximum.
 */
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.FX.Core.Config;

namespace PRINENOR.FX.Core.Business
{
    public class DBUtils
    {
        #region ExecuteCount
        /// <summary>
        /// 执行确定的SQL，返回结果集中的第一行第一列，并转换为整数类型返回。
        /// 该方法调用的是VA.Utils.SQLHelper.ExecuteScalar重载方法，包含一系列参数初始化。
        /// 方法中cmdText参数为传入SQL语句;
        /// </summary>
        public static int ExecuteCount(string cmdText)
        {
            // The (int) unbox needs a boxed Int32: a null scalar throws NullReferenceException,
            // and DBNull, long or decimal results throw InvalidCastException.
            int I = (int)SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, cmdText);
            return I;
        }

        public static int ExecuteCount(string cmdText, SqlTransaction trans)
        {
            // Runs on the transaction's connection, so it sees that transaction's uncommitted
            // changes.
            int I = (int)SQLHelper.ExecuteScalar(trans, CommandType.Text, cmdText);
            return I;
        }
        #endregion

        #region ExecuteDataSet

        /// <summary>
        /// 执行SQL，返回DataSet
        /// </summary>
        /// <param name="cmdText"></param>
        /// <returns></returns>
        public static DataSet ExecuteDataSet(string cmdText)
        {
            return SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText);
        }

        public static DataSet ExecuteDataSet(string cmdText, SqlTransaction trans)
        {
            return SQLHelper.ExecuteDataset(trans, CommandType.Text, cmdText);
        }

        #endregion

        #region ExecuteNonQuery

        /// <summary>
        /// 执行指定的SQL，返回受影响的记录行数
        /// </summary>
        /// <param name="cmdText"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string cmdText)
        {
            return SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, cmdText);
        }

        public static int ExecuteNonQuery(string cmdText, SqlTransaction trans)
        {
            return SQLHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText);
        }

        #endregion

        #region 获取最大值

        /// <summary>
        /// 获取指定表和列的最大值
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="colName">列名</param>
        /// <param name="autoGetNextValue">自动获取下一个值。即当最大值
        /// 不为0时自动加1；否则，当最大值为0时自动设置为1。
        /// </param>
        /// <returns>指定表和列的最大值</returns>
        public static int GetMaxValue(string tableName, string colName, bool autoGetNextValue)
        {
            int maxValue = 0;
            // The CAST makes MAX numeric on text columns; e.g. values '9' and '10' give 10, where
            // a string MAX would give '9'.
            string cmdText = "SELECT MAX(CAST(" + colName + " as INT)) FROM " + tableName;
            object queryResult = SQLHelper.ExecuteScalar(DBConfig.ConnectionString,
                CommandType.Text, cmdText);

            // MAX over no rows returns NULL, which arrives as DBNull, so an empty table leaves
            // maxValue at 0.
            if (queryResult != null && queryResult != System.DBNull.Value)
            {
                if (autoGetNextValue) //获取下一个值
                {
                    maxValue = (int)queryResult + 1;
                }
                else //获取当前查询到的最大值
                {
                    maxValue = (int)queryResult;
                }
            }

            // With autoGetNextValue, an empty table and a maximum of -1 (giving 0) both become 1,
            // while a maximum of 5 gives 6. Without it, 0 is returned unchanged.
            if (maxValue == 0)
            {
                if (autoGetNextValue) //获取下一个值，自动修正为1
                {
                    maxValue = 1;
                }
            }

            return maxValue;
        }


        /// <summary>
        /// 获取指定表和列的最大值
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="colName">列名</param>
        /// <param name="sqlFilter">SQL过滤表达式，不包含“WHERE”关键词。
        /// 如果WHERE表达式中包含比较运算符“大于号”或“小于号”，请使用转义字符，如："score &gt; 20"。
        /// </param>
        /// <param name="autoGetNextValue">自动获取下一个值。即当最大值
        /// 不为0时自动加1；否则，当最大值为0时自动设置为1。
        /// </param>
        /// <returns>指定表和列的最大值</returns>
        public static int GetMaxValue(string tableName, string colName, string sqlFilter, bool autoGetNextValue)
        {
            int maxValue = 0;
            string cmdText = "SELECT MAX(CAST(" + colName + " as INT)) FROM " + tableName;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The filter is appended as given; e.g. table "t", column "id" and filter "score >
                // 20" give SELECT MAX(CAST(id as INT)) FROM t WHERE score > 20.
                cmdText += " WHERE " + sqlFilter;
            }
            object queryResult = SQLHelper.ExecuteScalar(DBConfig.ConnectionString,
                CommandType.Text, cmdText);

            // A filter that matches no rows gives DBNull here, so the result is 0, or 1 when
            // autoGetNextValue is set.
            if (queryResult != null && queryResult != System.DBNull.Value)
            {
                if (autoGetNextValue) //获取下一个值
                {
                    maxValue = (int)queryResult + 1;
                }
                else //获取当前查询到的最大值
                {
                    maxValue = (int)queryResult;
                }
            }

            if (maxValue == 0)
            {
                if (autoGetNextValue) //获取下一个值，自动修正为1
                {
                    maxValue = 1;
                }
            }

            return maxValue;
        }

        #endregion 
    }
}
