/*
 * Both menu-list queries return null for every call instead of a list, so a caller must check for
 * null before enumerating or counting the result.
 */
using System.Collections.Generic;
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
            return null;
        }

        /// <summary>
        /// 初始化模板
        /// </summary>
        /// <returns></returns>
        public List<Template_Set> GetMenuSubCateSpecials()
        {
            return null;
        }
    }
}
