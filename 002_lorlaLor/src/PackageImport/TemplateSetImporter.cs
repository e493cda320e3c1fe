/*
 * Holds the records of one template package for import into the template database. Lists hold the
 * category, template set, template, element, set detail and subcategory models. String-keyed
 * dictionaries hold the special-table models, where each key maps to only one record. The methods
 * take a DataSet with an InstallTempSet, a model with a DataRow, or a model with a shared list of
 * DbHelperOleDb.SqlTranObj entries.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using _fenmeVikDB.DBUtility;
using _fenmeVikDB.Model;
using _lorlaLor.PackageInstall;
using _lorlaLor.Product;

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
           
        }
        #endregion

        public void LoadTemplateSetData(DataSet dataSet, InstallTempSet tempSet)
        {
        }

        public void LoadTemplateData(DataSet dataSet, InstallTempSet tempSet)
        {
        }

        /// <summary>
        /// Static and internal, so code elsewhere in the assembly can call it without an importer
        /// instance.
        /// </summary>
        internal static void FillFromRow(object model, DataRow row)
        {
        }

        private void InitLists()
        {
        }

        private void ImportTempSet(InstallTempSet tempSet)
        {
        }

        private void AddTemplateSetSql(TBLTEMPLATE_SET templateSet, List<DbHelperOleDb.SqlTranObj> SQLDataList)
        {
        }

        private void AddTemplateSql(TBLTEMPLATE template, List<DbHelperOleDb.SqlTranObj> SQLDataList)
        {
        }

        private void AddElementSql(TBLELEMENT element, List<DbHelperOleDb.SqlTranObj> SQLDataList)
        {
        }

        private void AddTemplateSetDetailSql(TBLTEMPLATE_SET_DETAIL detail, List<DbHelperOleDb.SqlTranObj> SQLDataList)
        {
        }

        /// <summary>
        /// Every Check method returns true for any argument, null included, so these checks filter
        /// out no record.
        /// </summary>
        private bool CheckTemplateSet(TBLTEMPLATE_SET templateSet)
        {
            return true;
        }

        private bool CheckTemplate(TBLTEMPLATE template)
        {
            return true;
        }

        private bool CheckElement(TBLELEMENT element)
        {
            return true;
        }

        private bool CheckTemplateSetDetail(TBLTEMPLATE_SET_DETAIL detail)
        {
            return true;
        }
    }
}
