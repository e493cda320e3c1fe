/*
 * Data access for the TBLTEMPLATE table: pages of templates and their counts. The where-strings
 * come from TemplateManager as they are; pages count from 1.
 */
using System;
using System.Data;
using _fenmeVikDB.DBUtility;

namespace _fenmeVikDB.DAL
{
    public class TBLTEMPLATE
    {
        public DataSet GetListByPage(string strWhere, uint pageIndex, uint pageSize)
        {
            // pageIndex counts from 1, so page 3 with pageSize 20 skips (3-1)*20 = 40 rows; the
            // cast to long keeps pageIndex 0 from wrapping as unsigned subtraction would.
            return DbHelperOleDb.Query("select * from TBLTEMPLATE where " + strWhere + " order by I_Sequence, I_Template_ID limit @p0 offset @p1"
                , pageSize, ((long)pageIndex - 1) * pageSize);
        }

        public DataSet GetListByAllRecords(string strWhere)
        {
            // Same order as the paged query, so all records come in the order the pages show them.
            return DbHelperOleDb.Query("select * from TBLTEMPLATE where " + strWhere + " order by I_Sequence, I_Template_ID");
        }

        public int GetPageCount(string strWhere, int pageSize)
        {
            return Pages(DbHelperOleDb.Query("select count(*) from TBLTEMPLATE where " + strWhere), pageSize);
        }

        public int GetPageCountById(string id, int pageSize)
        {
            return Pages(DbHelperOleDb.Query("select count(*) from TBLTEMPLATE where I_Template_Set_ID=@p0", id), pageSize);
        }

        private static int Pages(DataSet count, int pageSize)
        {
            // Ceiling division: 41 rows with pageSize 20 give (41+19)/20 = 3 pages, and 0 rows
            // give 0 pages.
            return (Convert.ToInt32(count.Tables[0].Rows[0][0]) + pageSize - 1) / pageSize;
        }
    }
}
