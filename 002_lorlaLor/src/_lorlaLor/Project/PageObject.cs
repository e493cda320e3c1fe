/*
 * The saved form of one page: its guid, name, sequence, the photo it was made from, the template
 * applied to it, thumbnails and the photo objects the page editor places on it. The page's files
 * lie in the project's pages folder under its guid.
 */
using System.Collections.Generic;
using _lorlaLor.ProjFile;

namespace _lorlaLor.Project
{
    public class PageObject
    {
        private List<object> objectsEX = new List<object>();

        public string Guid { get; set; }
        public string PageName { get; set; }
        public int PageSequenceId { get; set; }
        public List<string> ListFor360Thumb { get; set; }
        public List<string> ListForLargeThumb { get; set; }

        /// <summary>
        /// 照片的原路径与文件名
        /// </summary>
        public string OrigPath { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// 本页套用的模板
        /// </summary>
        public string TemplateId { get; set; }

        public List<object> objectsEX_list
        {
            get { return objectsEX; }
        }

        /// <summary>
        /// 本页在工程页面文件夹中的文件：Guid + suffix，如 ".jpg" 为页面图像，"\" + FileName 为照片
        /// </summary>
        public string GetPagePath(string suffix)
        {
            return AppInfo.AppPath_pages + @"\" + Guid + suffix;
        }
    }
}
