/*
 * What a template package holds: template sets, their details and templates. GetDataSet puts them
 * in one table per record type, a column per property, the way the importer reads them back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using _fenmeVikDB.Model;

namespace _lorlaLor.PackageInstall
{
    public class PackageContent
    {
        /// <summary>
        /// The Add methods fill these three lists, and GetDataSet reads them in the order sets,
        /// details, templates.
        /// </summary>
        private List<TBLTEMPLATE_SET> templateSets = new List<TBLTEMPLATE_SET>();
        private List<TBLTEMPLATE_SET_DETAIL> templateSetDetails = new List<TBLTEMPLATE_SET_DETAIL>();
        private List<TBLTEMPLATE> templates = new List<TBLTEMPLATE>();

        public List<TBLTEMPLATE> Templates
        {
            get { return templates; }
        }

        public void AddPackageTemplateSet(TBLTEMPLATE_SET templateSet)
        {
            templateSets.Add(templateSet);
        }

        public void RemovePackageTemplateSet(string templateSetId)
        {
            // Every set whose id matches is removed, duplicates included; details and templates
            // added for it stay in their own lists.
            templateSets.RemoveAll(s => s.GetTemplateSetId() == templateSetId);
        }

        public void AddPackageTemplateSetDetail(TBLTEMPLATE_SET_DETAIL detail)
        {
            templateSetDetails.Add(detail);
        }

        public void AddPackageTemplate(TBLTEMPLATE template)
        {
            templates.Add(template);
        }

        public DataSet GetDataSet()
        {
            // The data set gets exactly three tables, one per record type, each holding all
            // records of that type added so far.
            DataSet dataSet = new DataSet("Package");
            AddTable(dataSet, typeof(TBLTEMPLATE_SET), templateSets);
            AddTable(dataSet, typeof(TBLTEMPLATE_SET_DETAIL), templateSetDetails);
            AddTable(dataSet, typeof(TBLTEMPLATE), templates);
            return dataSet;
        }

        private static void AddTable(DataSet dataSet, Type type, IList records)
        {
            // The table takes the type's short name, such as "TBLTEMPLATE"; GetDataSet uses each
            // type once, so the names do not collide.
            DataTable table = dataSet.Tables.Add(type.Name);
            List<PropertyInfo> columns = new List<PropertyInfo>();
            foreach (PropertyInfo property in type.GetProperties())
            {
                Type columnType = property.PropertyType;
                // Only primitive, string, DateTime and byte[] properties become columns; decimal,
                // enum and nullable properties are left out.
                if (columnType.IsPrimitive || columnType == typeof(string) || columnType == typeof(DateTime) || columnType == typeof(byte[]))
                {
                    table.Columns.Add(property.Name, columnType);
                    columns.Add(property);
                }
            }
            // An empty list still yields a table with all its columns and no rows.
            foreach (object record in records)
            {
                DataRow row = table.NewRow();
                foreach (PropertyInfo property in columns)
                    row[property.Name] = property.GetValue(record) ?? DBNull.Value;
                table.Rows.Add(row);
            }
        }
    }
}
