/*
 * The lists of the template menu: the specials that name its categories, and the template sets
 * filed under those categories.
 */
using System.Collections.Generic;
using _fenmeVikDB;
using _fenmeVikDB.Model;
using _lorlaLor.Product;
using _fenmeVikDB.DBUtility;
using System.Windows.Forms;
using _lorlaLor.Project;

namespace _lorlaLor.Builder
{
    public class CategoryListBuilder
    {
        public List<TBLSPECIAL> GetMenuCateSpecials()
        {
            return DbHelperOleDb.Query("select * from TBLSPECIAL where SP_CONTENT is not null").Tables[0].ToList<TBLSPECIAL>();
        }

        /// <summary>
        /// 初始化模板
        /// </summary>
        /// <returns></returns>
        public List<Template_Set> GetMenuSubCateSpecials()
        {
            return DbHelperOleDb.Query("select * from TBLTEMPLATE_SET where category in (select SP_CONTENT from TBLSPECIAL) order by name").Tables[0].ToList<Template_Set>();
        }
    }
}
