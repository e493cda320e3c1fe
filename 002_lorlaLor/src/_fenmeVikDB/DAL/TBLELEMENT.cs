/*
 * Data access for the TBLELEMENT table; Rows holds the rows of the last look-up.
 */
using System.Data;

namespace _fenmeVikDB.DAL
{
    public class TBLELEMENT
    {
        public DataRowCollection Rows { get; protected set; }
    }
}
