/*
 * Data access for the TBLTEMPLATE_SET table.
 */
using System;

namespace _fenmeVikDB.DAL
{
    public class TBLTEMPLATE_SET
    {
        public Model.TBLTEMPLATE_SET GetModel(int id)
        {
            throw new NotImplementedException();
        }
    }
}
