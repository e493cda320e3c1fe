/*
 * Business rules over the TBLTEMPLATE_SET table: look-up by fields and insert.
 */
using System;
using System.Collections.Generic;

namespace _fenmeVikDB.DAL
{
    public class TBLTEMPLATE_SET_BLL : TBLTEMPLATE_SET
    {
        public List<Model.TBLTEMPLATE_SET> OPTgQ1XKACQkuhIVW(string[] fields, string[] values)
        {
            throw new NotImplementedException();
        }

        public void XYNznOnJ6pLcFoYrZ(Model.TBLTEMPLATE_SET model)
        {
            throw new NotImplementedException();
        }
    }
}
