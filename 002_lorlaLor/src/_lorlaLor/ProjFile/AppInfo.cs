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

        public static string AppPath_pages
        {
            get { throw new System.NotImplementedException(); }
        }

        public static string AppPath_soucreImages
        {
            get { throw new System.NotImplementedException(); }
        }

        public static string AppPath_ThumbImages
        {
            get { throw new System.NotImplementedException(); }
        }

        public static void Set()
        {
            paraTable.Clear();
        }
    }
  
}
