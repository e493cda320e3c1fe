/*
 * Process-wide static state: a Hashtable of parameters and a dictionary of projects keyed by
 * string. Load only has ProjImageLib load its sub-library list. Set empties the parameter table
 * but leaves the projects untouched.
 */
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using _lorlaLor.Element;

namespace _lorlaLor.ProjFile
{
    public class AppInfo
    {
        //保存参数的键值对
        public static Hashtable paraTable = new Hashtable();
        //保存工程索引
        public static Dictionary<string, ProjectObject> projTable = new Dictionary<string, ProjectObject>(); 

        private static void SetEnvironment()
        {
            ProjImageLib.LoadSubLibList();
        }
        /// <summary>
        /// 加载程序
        /// </summary>
        public static void Load()
        {
            
            SetEnvironment();
        }

        /// <summary>
        /// 工程的文件夹，在程序数据目录的 Project 下：各页（照片与页面图像）、照片副本、缩略图
        /// </summary>
        public static string AppPath_pages
        {
            get { return Default.ApplicationDataPath + @"\Project\pages"; }
        }

        public static string AppPath_soucreImages
        {
            get { return Default.ApplicationDataPath + @"\Project\source"; }
        }

        public static string AppPath_ThumbImages
        {
            get { return Default.ApplicationDataPath + @"\Project\thumb"; }
        }

        public static void Set()
        {
            paraTable.Clear();
        }
    }
  
}
