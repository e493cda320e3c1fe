/*
 * Data access for the TBLTEMPLATE_SET table.
 */
using System.Collections.Generic;
using _fenmeVikDB.DBUtility;

namespace _fenmeVikDB.DAL
{
    public class TBLTEMPLATE_SET
    {
        /// <summary>
        /// The set with this id, or null when there is none.
        /// </summary>
        public Model.TBLTEMPLATE_SET GetModel(int id)
        {
            List<Model.TBLTEMPLATE_SET> list = DbHelperOleDb.Query("select * from TBLTEMPLATE_SET where I_Template_Set_ID=@p0", id).Tables[0].ToList<Model.TBLTEMPLATE_SET>();
            return list.Count == 0 ? null : list[0];
        }
    }
}
