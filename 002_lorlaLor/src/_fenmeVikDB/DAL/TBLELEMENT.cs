/*
 * Data access for the TBLELEMENT table; WTNHJXIr2q1uXVUBf holds the rows of the last look-up.
 */
using System.Data;

namespace _fenmeVikDB.DAL
{
    public class TBLELEMENT
    {
        public DataRowCollection WTNHJXIr2q1uXVUBf { get; protected set; }
    }
}
