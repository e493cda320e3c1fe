/*
 * Data access for the TBLTEMPLATE table: pages of templates and their counts.
 */
using System;
using System.Data;

namespace _fenmeVikDB.DAL
{
    public class TBLTEMPLATE
    {
        public DataSet GetListByPage(string strWhere, uint pageIndex, uint pageSize)
        {
            throw new NotImplementedException();
        }

        public DataSet GetListByAllRecords(string strWhere)
        {
            throw new NotImplementedException();
        }

        public int GetPageCount(string strWhere, int pageSize)
        {
            throw new NotImplementedException();
        }

        public int GetPageCountById(string id, int pageSize)
        {
            throw new NotImplementedException();
        }
    }
}
