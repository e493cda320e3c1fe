/*
 * Loads the special settings through DBTemplateSet.GetSpecialList when it is constructed.
 * GetCompleteCustomSource then splits the value of the row named CustomSource on ';' through
 * MyFunctions.GetSplitSyntax, or returns null when no such row exists. Each new instance queries
 * the database again, so every GetList call in TemplateSetManager loads the settings afresh.
 */
using System.Collections.Generic;
using _fenmeVikDB.Model;
using _fenmeVikDB;
using System.Data;
using System.Linq;
namespace _lorlaLor.Project
{
    /// <summary>
    /// 特殊軟件
    /// </summary>
    public class SpecialManager 
    {
        List<TBLSPECIAL> _specials;
        DataSet ds;
        public SpecialManager()
        {
            ds =   DBTemplateSet.GetSpecialList();
            _specials  = ds.Tables[0].ToList<TBLSPECIAL>();
        }
        /// <summary>
        /// 特殊設定中可用的模板包
        /// </summary>
        public  string[] GetCompleteCustomSource()
        {
            string ExpressString = null;

            foreach (TBLSPECIAL tls in _specials)
            {
                // When several rows are named CustomSource, the last one in the table wins.
                if (tls.name == "CustomSource")
                    ExpressString = tls.value;
            }
            if (ExpressString != null)
            {
                return MyFunctions.GetSplitSyntax(ExpressString, ';');
            }
            return null;
        }

    }
}
