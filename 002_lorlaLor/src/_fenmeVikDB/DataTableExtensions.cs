/*
 * Turns the rows of a DataTable into records whose properties carry the column names.
 */
using System.Collections.Generic;
using System.Data;
using PackageImport;

namespace _fenmeVikDB
{
    public static class DataTableExtensions
    {
        /// <summary>
        /// Each row fills a new record the way TemplateSetImporter.FillFromRow fills a model.
        /// </summary>
        public static List<T> ToList<T>(this DataTable table) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                T item = new T();
                TemplateSetImporter.FillFromRow(item, row);
                list.Add(item);
            }
            return list;
        }
    }
}
