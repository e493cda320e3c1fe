/*
 * Releases the designer component container, when one exists and disposing is true, before Form
 * frees its own resources.
 */
using System.Windows.Forms;

namespace _pelroRo.UserControls.BaseControls
{
    public partial class FormReDraw : Form
    {
        #region 窗体资源释放重写
        /// <summary>
        /// 释放窗体使用的资源
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
