/*
 * Constants for packages and template sets.
 */
namespace _lorlaLor.Handle
{
    public class _fenmeVik_Const
    {
        /// <summary>
        /// The folder built packages are written to, with its closing backslash.
        /// </summary>
        public static string AppPath_data
        {
            get { return Default.ApplicationDataPath + @"\Package\"; }
        }

        /// <summary>
        /// Separates the parts of a package file's name: the user, then the package's name.
        /// </summary>
        public static string SplitSignature_1 = "_";
        public static string Current_product = "ePhotoMaker";
        /// <summary>
        /// Marks the detail rows that a project was saved into.
        /// </summary>
        public static string ExecuteKey = "Project";
    }
}
