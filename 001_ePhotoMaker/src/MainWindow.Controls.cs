/*
 * The controls of the window's layout from the control library: the splitters between the panes
 * and the slider that moves between the album pages. The search box of the template sets is the
 * library's ImgTextBox (MainWindow.TemplateSets.cs).
 */
using System.Windows.Forms;
using _pelroRo.UserControls;

namespace ePhotoMaker
{
    public partial class MainWindow
    {
        private AdobeSplitte leftSplitter;
        private AdobeSplitte rightSplitter;

        partial void InitializeControls()
        {
            this.leftSplitter = AddSplitter(this.leftPanel);
            this.rightSplitter = AddSplitter(this.rightPanel);
        }

        /// <summary>
        /// 在面板与中间面板之间加入分隔条，停靠在面板的同一侧
        /// </summary>
        private AdobeSplitte AddSplitter(Panel pane)
        {
            AdobeSplitte splitter = new AdobeSplitte();
            this.Controls.Add(splitter);
            // 停靠时按子控件的倒序排列：分隔条排在面板之后
            this.Controls.SetChildIndex(splitter, this.Controls.GetChildIndex(pane));
            splitter.Dock = pane.Dock;
            return splitter;
        }
    }
}
