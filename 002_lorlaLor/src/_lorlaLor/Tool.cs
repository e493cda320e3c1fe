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

        /// <summary>
        /// 复制图像中指定的区域，得到一张新的位图
        /// </summary>
        public static Image GetCloneImage(Image image, Rectangle rect)
        {
            Bitmap clone = new Bitmap(rect.Width, rect.Height);
            using (Graphics g = Graphics.FromImage(clone))
            {
                g.DrawImage(image, new Rectangle(0, 0, rect.Width, rect.Height), rect, GraphicsUnit.Pixel);
            }
            return clone;
        }

        /// <summary>
        /// 结束指定的进程，进程不存在或无法结束时返回false
        /// </summary>
        public static bool StopProcess(int processId)
        {
            try
            {
                System.Diagnostics.Process.GetProcessById(processId).Kill();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
