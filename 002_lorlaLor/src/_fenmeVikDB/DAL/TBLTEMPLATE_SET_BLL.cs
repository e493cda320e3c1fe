/*
 * Business rules over the TBLTEMPLATE_SET table: look-up by fields and insert.
 */
using System.Collections.Generic;
using _fenmeVikDB.DBUtility;

namespace _fenmeVikDB.DAL
{
    public class TBLTEMPLATE_SET_BLL : TBLTEMPLATE_SET
    {
        public List<Model.TBLTEMPLATE_SET> GetModelListByFields(string[] fields, string[] values)
        {
            return DbHelperOleDb.QueryByFields("TBLTEMPLATE_SET", fields, values).Tables[0].ToList<Model.TBLTEMPLATE_SET>();
        }

        /// <summary>
        /// Inserts the set; the model then holds the id the table gave it.
        /// </summary>
        public void Add(Model.TBLTEMPLATE_SET model)
        {
            model.I_Template_Set_ID = (int)DbHelperOleDb.Insert("TBLTEMPLATE_SET", model);
        }
    }
}
