/*
 * Static helpers for template and element lookup, fit-size calculation, numeric checks and
 * connection setup. filepath is the folder of the template files (SetTemplatePath); StartupPath is
 * read once, from the folder of the running executable.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using _fenmeVikDB;
using _fenmeVikDB.DBUtility;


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
            filepath = _path;
        }

        /// <summary>
        /// The template's XML, read from its file in the template folder.
        /// </summary>
        public static string GetTemplateText(string id)
        {
            return File.ReadAllText(TemplateFile(id));
        }

        /// <summary>
        /// The same, line by line.
        /// </summary>
        public static string[] GetTemplateText2(string id)
        {
            return File.ReadAllLines(TemplateFile(id));
        }

        private static string TemplateFile(string id)
        {
            DataSet ds = DbHelperOleDb.Query("select I_Template_File_Name from TBLTEMPLATE where I_Template_ID=@p0", id);
            return Path.Combine(filepath, ds.Tables[0].Rows[0][0].ToString());
        }

        public static ElementItem GetElementItemByID(string id)
        {
            return GetElementItemByID(id, false);
        }

        /// <summary>
        /// The element with this id, or null; IfGenerateImage loads its image from OwnerNativePath.
        /// </summary>
        public static ElementItem GetElementItemByID(string id, bool IfGenerateImage)
        {
            DataTable table = DbHelperOleDb.Query("select * from TBLELEMENT where ElementID=@p0", id).Tables[0];
            if (table.Rows.Count == 0)
            {
                return null;
            }
            ElementItem item = table.ToList<ElementItem>()[0];
            if (IfGenerateImage && File.Exists(item.OwnerNativePath))
            {
                item.ElementImage = Image.FromFile(item.OwnerNativePath);
            }
            return item;
        }

        /// <summary>
        /// The size of scaleWidth x scaleHeight, kept in proportion, that fits within the base.
        /// </summary>
        public static Size CalFitSize(int baseWidth, int baseHeight, int scaleWidth, int scaleHeight)
        {
            return Scale(scaleWidth, scaleHeight, Math.Min((double)baseWidth / scaleWidth, (double)baseHeight / scaleHeight));
        }

        /// <summary>
        /// The size of scaleWidth x scaleHeight, kept in proportion, that covers the whole base.
        /// </summary>
        public static Size CalFitSize2(int baseWidth, int baseHeight, int scaleWidth, int scaleHeight)
        {
            return Scale(scaleWidth, scaleHeight, Math.Max((double)baseWidth / scaleWidth, (double)baseHeight / scaleHeight));
        }

        private static Size Scale(int width, int height, double ratio)
        {
            return new Size((int)Math.Round(width * ratio), (int)Math.Round(height * ratio));
        }

        public static bool IsNumeric(string val)
        {
            double number;
            return double.TryParse(val, out number);
        }

        public static void OutSetConnectionString(string strConn)
        {
            DbHelperOleDb.connectionString = strConn;
        }
    }
}
