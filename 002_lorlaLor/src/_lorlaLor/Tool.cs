/*
 * Helpers: a string search in a list, a template set from an online row, an image copy and a
 * process stop.
 */
using System;
using System.Drawing;
using System.Reflection;
using _lorlaLor.Project;

namespace _lorlaLor
{
    public class Tool
    {
        /// <summary>
        /// Whether the list (null when there is none) holds the string.
        /// </summary>
        public static bool ContainString(string[] list, string value)
        {
            return list != null && Array.IndexOf(list, value) >= 0;
        }

        /// <summary>
        /// A template set from a row of the online list: the row's values, not installed here,
        /// downloaded from the row's DownUrl and dated by its SortTime.
        /// </summary>
        public static Template_Set DataRowFormDataRow_Template_Set(_fenmeVikDB.Model.TBLTEMPLATE_SET row)
        {
            Template_Set set = new Template_Set();
            foreach (PropertyInfo property in typeof(_fenmeVikDB.Model.TBLTEMPLATE_SET).GetProperties())
            {
                if (property.CanWrite)
                    property.SetValue(set, property.GetValue(row));
            }
            set.Install = InstallState.NotInstalled;
            set.DownloadingUrl = row.DownUrl;
            set.update_date = row.SortTime;
            return set;
        }

        public static Image GetCloneImage(Image image, Rectangle rect)
        {
            throw new NotImplementedException();
        }

        public static bool StopProcess(int processId)
        {
            throw new NotImplementedException();
        }
    }
}
