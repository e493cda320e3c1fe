/*
 * Business rules over the TBLELEMENT table: look-up by fields.
 */
using _fenmeVikDB.DBUtility;

namespace _fenmeVikDB.DAL
{
    public class TBLELEMENT_BLL : TBLELEMENT
    {
        public void ZA3RXieI7waScwc7G0(string[] fields, string[] values)
        {
            this.WTNHJXIr2q1uXVUBf = DbHelperOleDb.QueryByFields("TBLELEMENT", fields, values).Tables[0].Rows;
        }
    }
}
