/*
 * Tells whether a category or business type string is switched on.
 */
namespace _lorlaLor
{
    public class Cata2DataTableHelper
    {
        public static bool gAi4FiA03(string typeStr)
        {
            throw new System.NotImplementedException();
        }
    }
}
