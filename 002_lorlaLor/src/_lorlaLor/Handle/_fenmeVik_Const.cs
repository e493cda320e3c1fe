/*
 * Constants for packages and template sets.
 */
namespace _lorlaLor.Handle
{
    public class _fenmeVik_Const
    {
        public static string AppPath_data;
        public static string SplitSignature_1;
        public static string Current_product;
        public static string ExecuteKey;
    }
}
