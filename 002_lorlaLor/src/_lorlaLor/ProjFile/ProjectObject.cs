/*
 * Holds the identity of one saved work: its name, the full project file path, a creation time kept
 * as a string and an integer version. Each is a plain stored value with no validation.
 */
using System.Windows.Forms;
using _lorlaLor.Product;
using _lorlaLor.ProjFile;
using _lorlaLor.Project;

namespace _lorlaLor.ProjFile
{
    /// <summary>
    /// 作品类
    /// </summary>
    public class ProjectObject 
    {
        #region 构造函数
        public ProjectObject()
        {

        }
        #endregion

        #region 属性

        private string _projectname;
        /// <summary>
        /// 返回或设定作品名
        /// </summary>
        public string ProjectName {
            get { return _projectname; }
            set { _projectname = value; }
        }

        private string _projectfullname;
        /// <summary>
        /// 返回或设定项目文件(全路径)
        /// </summary>
        public string ProjectFullName {
            get { return _projectfullname; }
            set { _projectfullname = value; }
        }
        /// <summary>
        /// Stored as text, so no date format is enforced.
        /// </summary>
        private string _projectCreateTime;
        /// <summary>
        /// 获取或设置作品创建日期
        /// </summary>
        public string ProjectCreateTime
        {
            get { return _projectCreateTime; }
            set { _projectCreateTime = value; }
        }
        /// <summary>
        /// Defaults to 0 until assigned.
        /// </summary>
        private int _projectVersion;
        public int ProjectVersion
        {
            get { return _projectVersion; }
            set { _projectVersion = value; }
        }

        #endregion

        public bool Exist()
        {
          // Whether the project file is there; false for no name.
          return System.IO.File.Exists(_projectfullname);
        }
    }
}
