/*
 * Static helpers for template and element lookup, fit-size calculation, numeric checks and
 * connection setup, all sharing the static filepath and StartupPath fields. As shown, both lookup
 * methods and both GetElementItemByID overloads return null, both fit-size methods return an empty
 * Size, and IsNumeric returns true for any string, so callers must be ready for those values.
 */
using System.Drawing;
using System.Windows.Forms;


namespace ePhotoMaker
{
    public class DbTool
    {
        public static string filepath = "";
        /// <summary>
        /// Read once, when the class is first used, from the folder of the running executable.
        /// </summary>
        public static string StartupPath = Application.StartupPath;

        public static void SetTemplatePath(string _path)
        {
        }

        public static string GetTemplateText(string id)
        {
            return null;
        }

        public static string[] GetTemplateText2(string id)
        {
            return null;
        }

        public static ElementItem GetElementItemByID(string id)
        {
            return null;
        }

        public static ElementItem GetElementItemByID(string id, bool IfGenerateImage)
        {
            return null;
        }

        public static Size CalFitSize(int baseWidth, int baseHeight, int scaleWidth, int scaleHeight)
        {
            return new Size();
        }

        public static Size CalFitSize2(int baseWidth, int baseHeight, int scaleWidth, int scaleHeight)
        {
            return new Size();
        }

        public static bool IsNumeric(string val)
        {
            return true;
        }

        public static void OutSetConnectionString(string strConn)
        {
        }
    }
}
