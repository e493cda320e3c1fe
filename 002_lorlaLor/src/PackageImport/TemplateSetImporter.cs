/*
 * Holds the records of one template package for import into the template database. Lists hold the
 * category, template set, template, element, set detail and subcategory models. String-keyed
 * dictionaries hold the special-table models, where each key maps to only one record. The methods
 * take a DataSet with an InstallTempSet, a model with a DataRow, or a model with a shared list of
 * DbHelperOleDb.SqlTranObj entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using _fenmeVikDB.DBUtility;
using _fenmeVikDB.Model;
using _lorlaLor.Builder;
using _lorlaLor.PackageInstall;
using _lorlaLor.Product;
using _lorlaLor.Project;

namespace PackageImport
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly.
    /// </summary>
    class TemplateSetImporter
    {
        private List<TBLTEMPLATE_SET_CATEGORY> _categories;
        private List<TBLTEMPLATE_SET> _templateSets;
        private List<TBLTEMPLATE> _templates;
        private List<TBLELEMENT> _elements;
        private List<TBLTEMPLATE_SET_DETAIL> _templateSetDetails;
        private List<TBLSUBCATEGORY> _subCategories;
        private Dictionary<string, TBLSPECIAL> _specials;
        private Dictionary<string, TBLELEMENT_SPECIAL> _elementSpecials;
        private Dictionary<string, TBLTEMPLATE_SPECIAL> _templateSpecials;
        private Dictionary<string, TBLTEMPSET_SPECIAL> _tempSetSpecials;
        private string _packageName;
        private Install.InstallEventHandler _installEventHandler;

        #region 构造函数
        public TemplateSetImporter(string packagename, Install.InstallEventHandler _InstallEventHandler)
        {
            _packageName = packagename;
            _installEventHandler = _InstallEventHandler;
            InitLists();
        }
        #endregion

        /// <summary>
        /// Reads the set records and their details, then the templates (LoadTemplateData), and
        /// imports them as the set that tempSet names.
        /// </summary>
        public void LoadTemplateSetData(DataSet dataSet, InstallTempSet tempSet)
        {
            InitLists();
            foreach (DataRow row in Rows(dataSet, "TBLTEMPLATE_SET"))
            {
                TBLTEMPLATE_SET templateSet = new TBLTEMPLATE_SET();
                FillFromRow(templateSet, row);
                templateSet.SetName(tempSet.Name);
                _templateSets.Add(templateSet);
            }
            foreach (DataRow row in Rows(dataSet, "TBLTEMPLATE_SET_DETAIL"))
            {
                TBLTEMPLATE_SET_DETAIL detail = new TBLTEMPLATE_SET_DETAIL();
                FillFromRow(detail, row);
                _templateSetDetails.Add(detail);
            }
            LoadTemplateData(dataSet, tempSet);
            ImportTempSet(tempSet);
        }

        /// <summary>
        /// A package's template rows carry their element: each gives a template of the set and an
        /// element, whose file now lies in the folder of the template directory that tempSet was
        /// unpacked to.
        /// </summary>
        public void LoadTemplateData(DataSet dataSet, InstallTempSet tempSet)
        {
            foreach (DataRow row in Rows(dataSet, "TBLTEMPLATE"))
            {
                TBLTEMPLATE template = new TBLTEMPLATE();
                TBLELEMENT element = new TBLELEMENT();
                FillFromRow(template, row);
                FillFromRow(element, row);
                template.I_Template_Image = tempSet.Folder + "\\" + element.OwnerNativePath;
                element.OwnerNativePath = TemplatePathAgent.GetImageStr(template.I_Template_Image);
                template.I_Template_File_Name = element.ObjectName;
                template.T_Create_Date = DateTime.Now;
                _templates.Add(template);
                _elements.Add(element);
            }
        }

        private static DataRowCollection Rows(DataSet dataSet, string table)
        {
            return dataSet.Tables.Contains(table) ? dataSet.Tables[table].Rows : new DataTable().Rows;
        }

        /// <summary>
        /// Static and internal, so code elsewhere in the assembly can call it without an importer
        /// instance (DataTableExtensions.ToList does). Each column fills the writable property of
        /// its name, converted to the property's type; columns without such a property and empty
        /// values are passed over.
        /// </summary>
        internal static void FillFromRow(object model, DataRow row)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                PropertyInfo property = model.GetType().GetProperty(column.ColumnName);
                if (property != null && property.CanWrite && row[column] != DBNull.Value)
                    property.SetValue(model, Convert.ChangeType(row[column], property.PropertyType), null);
            }
        }

        private void InitLists()
        {
            _categories = new List<TBLTEMPLATE_SET_CATEGORY>();
            _templateSets = new List<TBLTEMPLATE_SET>();
            _templates = new List<TBLTEMPLATE>();
            _elements = new List<TBLELEMENT>();
            _templateSetDetails = new List<TBLTEMPLATE_SET_DETAIL>();
            _subCategories = new List<TBLSUBCATEGORY>();
            _specials = new Dictionary<string, TBLSPECIAL>();
            _elementSpecials = new Dictionary<string, TBLELEMENT_SPECIAL>();
            _templateSpecials = new Dictionary<string, TBLTEMPLATE_SPECIAL>();
            _tempSetSpecials = new Dictionary<string, TBLTEMPSET_SPECIAL>();
        }

        /// <summary>
        /// Writes what passes the checks in one transaction: the set under a new id, its templates
        /// and details tied to that id, and the elements the database lacks. A set that fails its
        /// check takes nothing with it.
        /// </summary>
        private void ImportTempSet(InstallTempSet tempSet)
        {
            List<DbHelperOleDb.SqlTranObj> SQLDataList = new List<DbHelperOleDb.SqlTranObj>();
            int setId = Convert.ToInt32(DbHelperOleDb.Query("select ifnull(max(I_Template_Set_ID),0)+1 from TBLTEMPLATE_SET").Tables[0].Rows[0][0]);
            foreach (TBLTEMPLATE_SET templateSet in _templateSets)
            {
                if (!CheckTemplateSet(templateSet))
                {
                    _installEventHandler(string.Format("{0}: {1} 已安装", _packageName, templateSet.Sz_Template_Set_Name));
                    return;
                }
                templateSet.I_Template_Set_ID = setId;
                AddTemplateSetSql(templateSet, SQLDataList);
            }
            int count = 0;
            foreach (TBLTEMPLATE template in _templates)
            {
                template.I_Template_Set_ID = setId;
                if (CheckTemplate(template))
                {
                    AddTemplateSql(template, SQLDataList);
                    count++;
                }
            }
            foreach (TBLELEMENT element in _elements)
            {
                if (CheckElement(element))
                    AddElementSql(element, SQLDataList);
            }
            foreach (TBLTEMPLATE_SET_DETAIL detail in _templateSetDetails)
            {
                detail.SetTemplateSetId(setId.ToString());
                if (CheckTemplateSetDetail(detail))
                    AddTemplateSetDetailSql(detail, SQLDataList);
            }
            DbHelperOleDb.ExecuteSqlTran(SQLDataList);
            tempSet.TemplateSetId = setId.ToString();
            _installEventHandler(string.Format("{0}: {1}, {2} 个模板", _packageName, tempSet.Name, count));
        }

        private void AddTemplateSetSql(TBLTEMPLATE_SET templateSet, List<DbHelperOleDb.SqlTranObj> SQLDataList)
        {
            SQLDataList.Add(DbHelperOleDb.InsertSql("TBLTEMPLATE_SET", templateSet));
        }

        private void AddTemplateSql(TBLTEMPLATE template, List<DbHelperOleDb.SqlTranObj> SQLDataList)
        {
            SQLDataList.Add(DbHelperOleDb.InsertSql("TBLTEMPLATE", template));
        }

        private void AddElementSql(TBLELEMENT element, List<DbHelperOleDb.SqlTranObj> SQLDataList)
        {
            SQLDataList.Add(DbHelperOleDb.InsertSql("TBLELEMENT", element));
        }

        private void AddTemplateSetDetailSql(TBLTEMPLATE_SET_DETAIL detail, List<DbHelperOleDb.SqlTranObj> SQLDataList)
        {
            SQLDataList.Add(DbHelperOleDb.InsertSql("TBLTEMPLATE_SET_DETAIL", detail));
        }

        /// <summary>
        /// A set needs a name that no set of the database has yet.
        /// </summary>
        private bool CheckTemplateSet(TBLTEMPLATE_SET templateSet)
        {
            return !string.IsNullOrEmpty(templateSet.Sz_Template_Set_Name)
                && DbHelperOleDb.Query("select count(*) from TBLTEMPLATE_SET where Sz_Template_Set_Name=@p0", templateSet.Sz_Template_Set_Name).Tables[0].Rows[0][0].Equals(0L);
        }

        /// <summary>
        /// A template needs its image, unpacked with the package.
        /// </summary>
        private bool CheckTemplate(TBLTEMPLATE template)
        {
            return File.Exists(TemplatePathAgent.GetImageStr(template.I_Template_Image));
        }

        /// <summary>
        /// An element needs an id that the database does not hold yet.
        /// </summary>
        private bool CheckElement(TBLELEMENT element)
        {
            return !string.IsNullOrEmpty(element.ElementID) && !ThumbnailHelper.IsElementIn(element.ElementID);
        }

        /// <summary>
        /// A detail must show an element of the package.
        /// </summary>
        private bool CheckTemplateSetDetail(TBLTEMPLATE_SET_DETAIL detail)
        {
            return _elements.Exists(e => e.ElementID == detail.ElementID);
        }
    }
}
