/*
 * The database helper: runs the program's SQL against its template database.
 */
namespace _fenmeVikDB.DBUtility
{
    public class DbHelperOleDb
    {
        /// <summary>
        /// One statement of a transaction with its parameters.
        /// </summary>
        public class SqlTranObj
        {
        }
    }
}
