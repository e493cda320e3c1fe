/*
 * Queries over the template-set tables: the specials, and the local search of template sets.
 */
using System.Collections.Generic;
using System.Data;
using _fenmeVikDB.DBUtility;
using _lorlaLor.Project;

namespace _fenmeVikDB
{
    public class DBTemplateSet
    {
        /// <summary>
        /// The sets of the local database are installed; template_qty counts their templates.
        /// </summary>
        private const string LocalSetSql = "select s.*, 1 as InstallPresent, (select count(*) from TBLTEMPLATE t where t.I_Template_Set_ID=s.I_Template_Set_ID) as template_qty"
            + " from TBLTEMPLATE_SET s where (s.name like @p0 or s.name_en like @p0) and (ifnull(@p1,'')='' or s.category=@p1)";

        public static DataSet GetSpecialList()
        {
            return DbHelperOleDb.Query("select * from TBLSPECIAL");
        }

        /// <summary>
        /// The local sets whose name holds the key, in the category (any when empty), by name_en.
        /// </summary>
        public static Dictionary<string, Template_Set> LocalSearchTplSetList(string key, string category)
        {
            return ByName(DbHelperOleDb.Query(LocalSetSql, "%" + key + "%", category));
        }

        /// <summary>
        /// The same for the recentCount sets used last.
        /// </summary>
        public static Dictionary<string, Template_Set> LocalSearchTplSetList(string key, string category, int recentCount)
        {
            return ByName(DbHelperOleDb.Query(LocalSetSql + " order by s.SortTime desc limit @p2", "%" + key + "%", category, recentCount));
        }

        private static Dictionary<string, Template_Set> ByName(DataSet ds)
        {
            Dictionary<string, Template_Set> sets = new Dictionary<string, Template_Set>();
            foreach (Template_Set set in ds.Tables[0].ToList<Template_Set>())
            {
                // A set saved from the project has no thumbnail name: it reads as "".
                set.thumb_filename = set.thumb_filename ?? "";
                sets[set.name_en] = set;
            }
            return sets;
        }
    }
}
