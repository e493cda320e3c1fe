/*
 * Turns the rows of a DataTable into records whose properties carry the column names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace _fenmeVikDB
{
    public static class DataTableExtensions
    {
        /// <summary>
        /// Each column fills the writable property of its name, converted to the property's type;
        /// columns without such a property and empty values are passed over.
        /// </summary>
        public static List<T> ToList<T>(this DataTable table) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                T item = new T();
                foreach (DataColumn column in table.Columns)
                {
                    PropertyInfo prop = typeof(T).GetProperty(column.ColumnName);
                    if (prop != null && prop.CanWrite && row[column] != DBNull.Value)
                    {
                        prop.SetValue(item, Convert.ChangeType(row[column], prop.PropertyType), null);
                    }
                }
                list.Add(item);
            }
            return list;
        }
    }
}
