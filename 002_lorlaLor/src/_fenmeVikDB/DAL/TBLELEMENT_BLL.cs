/*
 * Business rules over the TBLELEMENT table: look-up by fields.
 */
using _fenmeVikDB.DBUtility;

namespace _fenmeVikDB.DAL
{
    public class TBLELEMENT_BLL : TBLELEMENT
    {
        public void GetListByFields(string[] fields, string[] values)
        {
            this.Rows = DbHelperOleDb.QueryByFields("TBLELEMENT", fields, values).Tables[0].Rows;
        }
    }
}
