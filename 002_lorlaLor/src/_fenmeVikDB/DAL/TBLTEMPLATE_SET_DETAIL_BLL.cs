/*
 * Business rules over the TBLTEMPLATE_SET_DETAIL table: the details of one set, and insert.
 */
using _fenmeVikDB.DBUtility;

namespace _fenmeVikDB.DAL
{
    public class TBLTEMPLATE_SET_DETAIL_BLL : TBLTEMPLATE_SET_DETAIL
    {
        public Model.TBLTEMPLATE_SET_DETAIL GetListByTemplateSet(string templateSetId)
        {
            Model.TBLTEMPLATE_SET_DETAIL details = new Model.TBLTEMPLATE_SET_DETAIL();
            // Only Rows is filled; the model's other properties stay null, and rows come ordered
            // by I_Sequence, the page order within the set.
            details.Rows = DbHelperOleDb.Query("select * from TBLTEMPLATE_SET_DETAIL where I_Template_Set_ID=@p0 order by I_Sequence", templateSetId).Tables[0].Rows;
            return details;
        }

        public void Add(Model.TBLTEMPLATE_SET_DETAIL model)
        {
            // Only properties that name a column and are not null are inserted; the returned row
            // id is dropped.
            DbHelperOleDb.Insert("TBLTEMPLATE_SET_DETAIL", model);
        }
    }
}
