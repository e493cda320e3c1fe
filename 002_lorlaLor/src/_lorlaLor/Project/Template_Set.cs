/*
 * Extends the database row type TBLTEMPLATE_SET with state for the user interface: install state,
 * download URL, url id and a thumbnail. Its binding properties InstallPresent, template_qty,
 * update_date and file_size are the values TemplateSetManager copies into ListView subitems and
 * uses for sorting. Every property simply reads or writes its backing field.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using _fenmeVikDB.Model;
using _fenmeVikDB;
namespace _lorlaLor.Project
{
    /// <summary>
    /// 模板套系的類定義
    /// </summary>
    public class Template_Set : TBLTEMPLATE_SET
    {
        Image picThumbnail;
        private InstallState _install;
        private string _DownUrl;
        private int _url_Id;
        /// <summary>
        /// 模板套系的安裝狀態
        /// </summary>
        public InstallState Install
        {
            get { return _install; }
            set { _install = value; }
        }
        /// <summary>
        /// 模板套系的下載地址
        /// </summary>
        public string DownloadingUrl
        {
            get { return _DownUrl; }
            set { _DownUrl = value; }
        }
        /// <summary>
        /// 模板套系對應的縮略圖
        /// </summary>
        public Image ThumbImage()
        {
            return picThumbnail;
        }
        public int url_Id
        {
            get { return _url_Id; }
            set { _url_Id = value; }
        }

        public Template_Set()
        {

        }
        #region 數據綁定執行類
        /// <summary>
        /// TemplateSetManager.CompareSets puts higher InstallPresent values first, and BindListView
        /// formats update_date into both the Update_Date and SortTime subitems.
        /// </summary>
        int _InstallPresent;
        int _template_qty;
        DateTime _update_date;
        string _file_size;
        public int InstallPresent
        {
            get
            {
                return _InstallPresent;
            }
            set { _InstallPresent = value; }
        }
        public int template_qty
        {
            get
            {
                return _template_qty;
            }
            set
            {
                _template_qty = value;
            }
        }
        public DateTime update_date
        {
            get { return _update_date; }
            set { _update_date = value; }
        }

        public string file_size
        {
            get
            {
                return _file_size;
            }
            set
            {
                _file_size = value;
            }
        }
        #endregion
    }
}
