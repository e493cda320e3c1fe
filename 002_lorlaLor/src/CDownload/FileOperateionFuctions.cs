/*
 * After a package is unpacked: log in to the template database and register the image types of the
 * unpacked template set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using _fenmeVikDB;
using _fenmeVikDB.DBUtility;

namespace CDownload
{
    public class FileOperateionFuctions
    {
        /// <summary>
        /// True when the template database opens and holds its tables.
        /// </summary>
        public static bool loginDb()
        {
            try
            {
                DbHelperOleDb.Query("select count(*) from TBLTEMPLATE_SET");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the image types (file endings) of the folder's files to the special ImageType, which
        /// lists them ';'-separated like CustomSource; a package without files has no such
        /// folder.
        /// </summary>
        public static void getImagetypeList(string path)
        {
            if (!Directory.Exists(path)) return;
            List<string> types = new List<string>();
            foreach (DataRow row in DbHelperOleDb.Query("select value from TBLSPECIAL where name=@p0", "ImageType").Tables[0].Rows)
                types.AddRange(MyFunctions.GetSplitSyntax(row[0].ToString(), ';'));
            foreach (string file in Directory.GetFiles(path))
            {
                string type = Path.GetExtension(file).TrimStart('.').ToLower();
                if (type.Length > 0 && !types.Contains(type)) types.Add(type);
            }
            DbHelperOleDb.ExecuteSqlTran(new List<DbHelperOleDb.SqlTranObj> {
                new DbHelperOleDb.SqlTranObj("delete from TBLSPECIAL where name=@p0", "ImageType"),
                new DbHelperOleDb.SqlTranObj("insert into TBLSPECIAL (name, value) values (@p0, @p1)", "ImageType", string.Join(";", types)) });
        }
    }
}
