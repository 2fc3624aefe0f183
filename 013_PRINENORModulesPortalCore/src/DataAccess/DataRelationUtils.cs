/*
 * Builds INSERT, DELETE and SELECT statements for a table from a dictionary of column names and
 * literal values. It then runs them either on a new connection from DBConfig.ConnectionString or
 * on a caller's SqlTransaction. Values are concatenated into the SQL exactly as given, so callers
 * supply any quoting themselves. The DELETE and SELECT builders throw when the dictionary is
 * empty, and the add and delete methods report success as at least one affected row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Core.DataAccess
{
    public class DataRelationUtils
    {
        /// <summary>
        /// 增加关系
        /// </summary>
        public static bool AddRelation(string tableName, Dictionary<string, string> fieldAndValues)
        {
            string sqlAdd = CreateAddRelationCmdText(tableName, fieldAndValues);
            int row = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, sqlAdd);
            // Returns false only when the server reports no affected rows; SQL errors propagate
            // unchanged.
            if (row <= 0) return false; else return true;
        }
        /// <summary>
        /// 增加关系
        /// </summary>
        public static bool AddRelation(string tableName, Dictionary<string, string> fieldAndValues, SqlTransaction trans)
        {
            string sqlAdd = CreateAddRelationCmdText(tableName, fieldAndValues);
            int row = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, sqlAdd);
            if (row <= 0) return false; else return true;
        }
        /// <summary>
        /// 生成添加关系的SQL语句
        /// </summary>
        private static string CreateAddRelationCmdText(string tableName, Dictionary<string, string> fieldAndValues)
        {
            string cmdText = "INSERT INTO " + tableName;
            string fieldText = "";
            string valuesText = "";

            // Column names and values are appended in the same pass over Keys, so each value stays
            // aligned with its column whatever order the dictionary enumerates in. With Product_ID
            // "12" then Tag_Name "'red'", the text is INSERT INTO
            // T(Product_ID,Tag_Name)VALUES(12,'red').
            foreach (string item in fieldAndValues.Keys)
            {
                string value = null;
                // TryGetValue always finds a key taken from Keys; a null value concatenates as an
                // empty string and leaves an empty slot in VALUES.
                fieldAndValues.TryGetValue(item, out value);
                fieldText += "," + item;
                valuesText += "," + value;
            }
            // Strips the comma placed before the first entry. With an empty dictionary both lists
            // stay empty and the statement ends in ()VALUES().
            if (fieldText.StartsWith(",")) fieldText = fieldText.Remove(0, 1);
            if (valuesText.StartsWith(",")) valuesText = valuesText.Remove(0, 1);

            cmdText += "(" + fieldText + ")VALUES(" + valuesText + ")";

            return cmdText;
        }

        /// <summary>
        /// 删除关系
        /// </summary>
        public static bool DeleteRelation(string tableName, Dictionary<string, string> fieldAndValues)
        {
            string sqlDelete = CreateDeleteRelationCmdText(tableName, fieldAndValues);
            int row = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text,sqlDelete);
            if (row <= 0)
                return false;
            else
                return true;
        }
        /// <summary>
        /// 删除关系
        /// </summary>
        public static bool DeleteRelation(string tableName, Dictionary<string, string> fieldAndValues, SqlTransaction trans)
        {
            string sqlDelete = CreateDeleteRelationCmdText(tableName, fieldAndValues);
            int row = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, sqlDelete);
            if (row <= 0)
                return false;
            else
                return true;
        }
        /// <summary>
        /// 生成删除关系的SQL命令文本
        /// </summary>
        private static string CreateDeleteRelationCmdText(string tableName, Dictionary<string, string> fieldAndValues)
        {
            string cmdText = "DELETE FROM " + tableName;
            string sqlWhere = "";

            foreach (string item in fieldAndValues.Keys)
            {
                string value = null;
                fieldAndValues.TryGetValue(item, out value);
                // Each condition is written as column=value with the value unquoted, so Product_ID
                // "12" yields "AND Product_ID=12".
                sqlWhere += "AND " + item + "=" + value;
            }

            // Removing only the letters "AND" leaves a leading space, so the single-key example
            // becomes DELETE FROM T WHERE  Product_ID=12.
            if (sqlWhere.StartsWith("AND"))
                sqlWhere = sqlWhere.Remove(0,"AND".Length);

            // An empty dictionary throws here before any SQL runs, so this builder never emits a
            // DELETE without a WHERE clause.
            if (!string.IsNullOrEmpty(sqlWhere))
                cmdText += " WHERE " + sqlWhere;
            else
                throw new Exception("未指定限定条件！");

            return cmdText;
        }

        /// <summary>
        /// 得到第三关系表的数据
        /// 传入一个Dictionary用于指定查询的字段以及相应的值
        /// </summary>
        public static DataTable GetRelation(string tableName, Dictionary<string, string> fieldAndValues)
        {
            string sqlGet = CreateGetRelationCmdText(tableName, fieldAndValues);
            // Returns the first result table; building the text throws on an empty dictionary,
            // just as for DELETE.
            DataTable dt = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sqlGet).Tables[0];
            return dt;
        }
        /// <summary>
        /// 得到第三关系表的数据
        /// </summary>
        public static DataTable GetRelation(string tableName, Dictionary<string, string> fieldAndValues, SqlTransaction trans)
        {
            string sqlGet = CreateGetRelationCmdText(tableName, fieldAndValues);
            DataTable dt = SQLHelper.ExecuteDataset(trans, CommandType.Text, sqlGet).Tables[0];
            return dt;
            
        }
        /// <summary>
        /// 生成查询第三关系表的SQL语句
        /// </summary>
        private static string CreateGetRelationCmdText(string tableName, Dictionary<string, string> fieldAndValues)
        {
            string cmdText = "SELECT * FROM " + tableName;
            string sqlWhere = "";

            foreach (string item in fieldAndValues.Keys)
            {
                string value = null;
                fieldAndValues.TryGetValue(item, out value);
                sqlWhere += "AND " + item + "=" + value;
            }

            if (sqlWhere.StartsWith("AND"))
                sqlWhere = sqlWhere.Remove(0, "AND".Length);

            if (!string.IsNullOrEmpty(sqlWhere))
                cmdText += " WHERE " + sqlWhere;
            else
                throw new Exception("未指定限定条件！");

            return cmdText;
        }
    }
}
