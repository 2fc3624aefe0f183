/*
 * Builds an entity from a data row by copying each column whose name matches a writable property,
 * converting the value with Convert.ChangeType. DBNull becomes an empty string for string
 * properties; for other types nothing is assigned, so the property keeps its default.
 */
using System;
using System.Data;
using System.Reflection;

namespace PRINENOR.Modules.Membershop.Core
{
    /// <summary>
    /// 数据行与实体的转换：同名的列赋给实体的属性（空值取类型默认值，字符串为空串）
    /// </summary>
    internal static class EntityConverter
    {
        /// <summary>
        /// 将DataRow转化为实体
        /// </summary>
        public static T ConvertDataRowToEntity<T>(DataRow row) where T : new()
        {
            T entity = new T();
            foreach (PropertyInfo prop in typeof(T).GetProperties())
            {
                if (!prop.CanWrite || !row.Table.Columns.Contains(prop.Name))
                    continue;
                object value = row[prop.Name];
                if (value == DBNull.Value)
                    value = prop.PropertyType == typeof(string) ? string.Empty : null;
                else
                    value = Convert.ChangeType(value, prop.PropertyType);
                if (value != null)
                    prop.SetValue(entity, value, null);
            }
            return entity;
        }

        /// <summary>
        /// 取表的第一行转化为实体（无数据时返回空实体）
        /// </summary>
        public static T ConvertFirstRowToEntity<T>(DataTable dt) where T : new()
        {
            // An empty table gives a blank entity, which callers detect by its RID being 0.
            return dt.Rows.Count == 0 ? new T() : ConvertDataRowToEntity<T>(dt.Rows[0]);
        }
    }
}
