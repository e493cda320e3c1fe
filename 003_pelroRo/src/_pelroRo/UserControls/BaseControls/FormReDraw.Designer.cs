using System.Windows.Forms;
using System.ComponentModel;

namespace _pelroRo.UserControls.BaseControls
{
    public partial class FormReDraw
    {
        #region 窗体资源释放

        private System.ComponentModel.IContainer components;
        #endregion
    }
}
