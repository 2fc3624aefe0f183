/*
 * Builds INSERT, DELETE and SELECT statements from a table name and a dictionary of column to
 * value text, and runs each on DBConfig.ConnectionString or on a caller's transaction. Values are
 * placed into the SQL exactly as given, so text must arrive already quoted, as "'abc'", and
 * numbers bare. The delete and select builders join the pairs with AND into a WHERE clause and
 * throw when the dictionary is empty, so neither runs without a condition; the insert builder
 * writes columns and values in the dictionary's enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;

namespace PRINENOR.Modules.Shop.Core.DataAccess
{
    /// <summary>
    /// 数据关系存取工具类
    /// </summary>
    public class DataRelationUtils
    {
        /// <summary>
        /// 保存指定表格的数据关系
        /// </summary>
        /// <param name="tableName">表格名称，注意：值中不含空格等非法字符，不含Insert Into等SQL关键字</param>
        /// <param name="fieldAndValues">表格字段（或SQL语句）与字段值（具体值非空格）的映射关系</param>
        public static bool AddRelation(string tableName, Dictionary<string, string> fieldAndValues)
        {
            string cmdText = CreateAddRelationCmdText(tableName, fieldAndValues);
            int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, cmdText);
            // True when at least one row was inserted.
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 保存指定表格的数据关系
        /// </summary>
        /// <param name="tableName">表格名称，注意：值中不含空格等非法字符，不含Insert Into等SQL关键字</param>
        /// <param name="fieldAndValues">表格字段（或SQL语句）与字段值（具体值非空格）的映射关系</param>
        public static bool AddRelation(string tableName, Dictionary<string, string> fieldAndValues, SqlTransaction trans)
        {
            string cmdText = CreateAddRelationCmdText(tableName, fieldAndValues);
            // Runs on the caller's transaction, so the row is kept only if that transaction
            // commits.
            int result = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText);
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shared by both AddRelation overloads, so the connection and transaction forms send the
        /// same text.
        /// </summary>
        private static string CreateAddRelationCmdText(string tableName, Dictionary<string, string> fieldAndValues)
        {
            string cmdText = "INSERT INTO " + tableName;
            string fieldText = "";
            string valuesText = "";
            // Columns and values are appended in the same pass, so the nth column always pairs
            // with the nth value; e.g. {"A":"1","B":"'x'"} on T gives "INSERT INTO
            // T(A,B)VALUES(1,'x')".
            foreach (string key in fieldAndValues.Keys)
            {
                string val = null;
                // The key comes from the same dictionary, so the lookup always finds it.
                fieldAndValues.TryGetValue(key, out val);

                fieldText += "," + key;
                valuesText += "," + val;
            }
            // Each pass adds a leading comma; removing the first one turns the text into a plain
            // comma list.
            if (fieldText.StartsWith(","))
            {
                fieldText = fieldText.Remove(0, 1);
            }
            if (valuesText.StartsWith(","))
            {
                valuesText = valuesText.Remove(0, 1);
            }
            cmdText += "(" + fieldText + ")" + "VALUES(" + valuesText + ")";
            return cmdText;
        }

        /// <summary>
        /// 删除指定的数据关系
        /// </summary>
        /// <param name="tableName">表格名称，注意：值中不含空格等非法字符，不含Insert Into等SQL关键字</param>
        /// <param name="fieldAndValues">表格字段（或SQL语句）与字段值（具体值非空格）的映射关系</param>
        public static bool DeleteRelation(string tableName, Dictionary<string, string> fieldAndValues)
        {
            string cmdText = CreateDeleteRelationCmdText(tableName, fieldAndValues);
            // False when no row matched the condition.
            int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, cmdText);
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 删除指定的数据关系
        /// </summary>
        /// <param name="tableName">表格名称，注意：值中不含空格等非法字符，不含Delete等SQL关键字</param>
        /// <param name="fieldAndValues">表格字段（或SQL语句）与字段值（具体值非空格）的映射关系</param>
        public static bool DeleteRelation(string tableName, Dictionary<string, string> fieldAndValues, SqlTransaction trans)
        {
            string cmdText = CreateDeleteRelationCmdText(tableName, fieldAndValues);
            int result = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText);
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shared by both DeleteRelation overloads, so the connection and transaction forms send
        /// the same text.
        /// </summary>
        private static string CreateDeleteRelationCmdText(string tableName, Dictionary<string, string> fieldAndValues)
        {
            string cmdText = "DELETE FROM " + tableName;
            string limit = "";
            foreach (string key in fieldAndValues.Keys)
            {
                string val = null;
                fieldAndValues.TryGetValue(key, out val);

                limit += "AND " + key + "=" + val;
            }
            // Only the first AND is cut off, leaving its space: {"Product_ID":"5"} on T gives
            // "DELETE FROM T WHERE  Product_ID=5".
            if (limit.StartsWith("AND"))
            {
                limit = limit.Remove(0, "AND".Length);
            }
            // An empty dictionary leaves no condition and throws below, so the statement is never
            // sent.
            if (!string.IsNullOrEmpty(limit))
            {
                cmdText += " WHERE " + limit;
            }
            else
            {
                throw new Exception("未指定限定条件！");
            }
            return cmdText;
        }

        /// <summary>
        /// 获取指定的数据关系
        /// </summary>
        /// <param name="tableName">表格名称，注意：值中不含空格等非法字符，不含Insert Into等SQL关键字</param>
        /// <param name="fieldAndValues">表格字段（或SQL语句）与字段值（具体值非空格）的映射关系</param>
        public static DataTable GetRelation(string tableName, Dictionary<string, string> fieldAndValues)
        {
            string cmdText = CreateGetRelationCmdText(tableName, fieldAndValues);
            // Returns the first table of the result, holding every column of the matching rows.
            return SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText).Tables[0];
        }

        /// <summary>
        /// 获取指定的数据关系
        /// </summary>
        /// <param name="tableName">表格名称，注意：值中不含空格等非法字符，不含Select等SQL关键字</param>
        /// <param name="fieldAndValues">表格字段（或SQL语句）与字段值（具体值非空格）的映射关系</param>
        public static DataTable GetRelation(string tableName, Dictionary<string, string> fieldAndValues, SqlTransaction trans)
        {
            string cmdText = CreateGetRelationCmdText(tableName, fieldAndValues);
            return SQLHelper.ExecuteDataset(trans, CommandType.Text, cmdText).Tables[0];
        }

        /// <summary>
        /// Builds the WHERE clause the same way as CreateDeleteRelationCmdText and throws the same
        /// exception when the dictionary is empty.
        /// </summary>
        private static string CreateGetRelationCmdText(string tableName, Dictionary<string, string> fieldAndValues)
        {
            string cmdText = "SELECT * FROM " + tableName;
            string limit = "";
            foreach (string key in fieldAndValues.Keys)
            {
                string val = null;
                fieldAndValues.TryGetValue(key, out val);

                limit += "AND " + key + "=" + val;
            }
            if (limit.StartsWith("AND"))
            {
                limit = limit.Remove(0, "AND".Length);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                cmdText += " WHERE " + limit;
            }
            else
            {
                throw new Exception("未指定限定条件！");
            }
            return cmdText;
        }
    }
}
