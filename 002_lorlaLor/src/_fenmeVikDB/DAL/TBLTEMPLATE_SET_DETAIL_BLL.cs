/*
 * Business rules over the TBLTEMPLATE_SET_DETAIL table: the details of one set, and insert.
 */
using System;

namespace _fenmeVikDB.DAL
{
    public class TBLTEMPLATE_SET_DETAIL_BLL : TBLTEMPLATE_SET_DETAIL
    {
        public Model.TBLTEMPLATE_SET_DETAIL IRQM5Xm05wQtjNEFm(string templateSetId)
        {
            throw new NotImplementedException();
        }

        public void XYNznOnJ6pLcFoYrZ(Model.TBLTEMPLATE_SET_DETAIL model)
        {
            throw new NotImplementedException();
        }
    }
}
