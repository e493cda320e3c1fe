/*
 * The controls of the window's layout from the control library: the splitters between the panes
 * and the slider under the album pages, which moves between them. The search box of the template
 * sets is the library's ImgTextBox (MainWindow.TemplateSets.cs).
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using _pelroRo;
using _pelroRo.UserControls;

namespace ePhotoMaker
{
    public partial class MainWindow
    {
        private AdobeSplitte leftSplitter;
        private AdobeSplitte rightSplitter;
        private HScrollbar pageSlider;
        /// <summary>
        /// 滑动条上一页占的Value单位：Value的范围按色条的像素数分给各页
        /// </summary>
        private int pageStep = 1;

        partial void InitializeControls()
        {
            this.leftSplitter = AddSplitter(this.leftPanel);
            this.rightSplitter = AddSplitter(this.rightPanel);
            this.pageSlider = new HScrollbar();
            this.pageSlider.Dock = DockStyle.Bottom;
            this.pageSlider.ChannelColor = SystemColors.ControlDark;
            this.centerPanel.Controls.Add(this.pageSlider);
            this.pageSlider.ValueChanged += (s, e) => SlideToPage();
            this.pageSlider.Resize += (s, e) => FitPageSlider();
            this.photoBook.PhotoBookChanged += (s, e) => FitPageSlider();
            this.pagesList.SelectedIndexChanged += (s, e) => FitPageSlider();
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

        /// <summary>
        /// 按页数把滑动条分段（Value的范围去掉两端各24像素），滑块放在当前页
        /// </summary>
        private void FitPageSlider()
        {
            int count = this.pagesList.Items.Count;
            this.pageStep = Math.Max(1, (this.pageSlider.Width - 48) / Math.Max(1, count));
            this.pageSlider.Maximum = Math.Max(0, count - 1) * this.pageStep;
            this.pageSlider.LargeChange = this.pageStep;
            this.pageSlider.SmallChange = this.pageStep;
            if (this.pagesList.SelectedIndices.Count > 0)
                this.pageSlider.Value = this.pagesList.SelectedIndices[0] * this.pageStep;
        }

        /// <summary>
        /// 滑块所在的页成为当前页
        /// </summary>
        private void SlideToPage()
        {
            int index = (this.pageSlider.Value + this.pageStep / 2) / this.pageStep;
            if (index < this.pagesList.Items.Count && !this.pagesList.Items[index].Selected)
                SelectPage(index);
        }
    }
}
