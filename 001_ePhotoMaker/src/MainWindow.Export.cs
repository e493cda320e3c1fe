/*
 * Export and publishing: the album's pages to PDF or PowerPoint, publishing the album (JPG pages,
 * PDF, player program, upload), and the help program, run in a panel of its own window. The
 * release's progress shows at the right of the menu. The help program is named by help.xml in the
 * program's folder (basenode/ExeName, basenode/PPt_Template); without it the panel shows its
 * placeholder. Under 编辑, 黑白 and 怀旧 choose the tone the album's pages are drawn in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using _lorlaLor;
using _lorlaLor.Product;
using _lorlaLor.Project;

namespace ePhotoMaker
{
    public partial class MainWindow
    {
        /// <summary>
        /// Shows the text of the release's latest progress report, on the right end of the menu
        /// bar.
        /// </summary>
        private ToolStripLabel exportStatus;

        partial void InitializeExport()
        {
            this.exportStatus = new ToolStripLabel();
            this.exportStatus.Alignment = ToolStripItemAlignment.Right;
            this.menuStrip.Items.Add(this.exportStatus);
            // PDF export publishes only the PDF kind into the chosen folder, with no music,
            // quality 90 and 800×600 images.
            this.exportMenu.DropDownItems.Add("导出PDF(&P)…", null, (s, e) =>
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK) Publish(ReleaseType.PDF, dialog.SelectedPath, null, 90, new Size(800, 600));
                }
            });
            this.exportMenu.DropDownItems.Add("导出PowerPoint(&W)…", null, (s, e) =>
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = "PowerPoint|*.pptx";
                    if (dialog.ShowDialog(this) == DialogResult.OK) ExportPowerPoint(dialog.FileName);
                }
            });
            this.exportMenu.DropDownItems.Add("发布(&R)…", null, publishMenu_Click);
            // 相册照片的色调：黑白与怀旧至多勾上一个，各页由其编辑器的图像重绘，版面不变
            ToolStripMenuItem grayscale = new ToolStripMenuItem("黑白(&B)"), sepia = new ToolStripMenuItem("怀旧(&J)");
            // on is the clicked item's new state, so at most one tone stays checked. For example,
            // with 黑白 checked, clicking 怀旧 sets Grayscale false and Sepia true. Clicking a checked
            // item clears both. Every page is then redrawn from its editor, which builds editors
            // for pages not yet opened, and KeepingLayout keeps their layouts unchanged.
            EventHandler tone = (s, e) =>
            {
                bool on = !((ToolStripMenuItem)s).Checked;
                grayscale.Checked = this.photoBook.State.Grayscale = on && s == grayscale;
                sepia.Checked = this.photoBook.State.Sepia = on && s == sepia;
                KeepingLayout(() => Array.ForEach(this.photoBook.ToArray(), page => UpdateAlbumPage(PageEditor(page))));
            };
            grayscale.Click += tone;
            sepia.Click += tone;
            this.editMenu.DropDownItems.AddRange(new ToolStripItem[] { new ToolStripSeparator(), grayscale, sepia });
            this.helpMenu.DropDownItems.Add("帮助程序…", null, (s, e) =>
            {
                // When the help file is missing, an empty string goes to the help program.
                string file = Path.Combine(Default.ApplicationStartPath, Default.HelpFileName + ".xml");
                ShowHelpProgram(File.Exists(file) ? File.ReadAllText(file) : "");
            });
        }

        /// <summary>
        /// 发布相册：按release的种类依次生成JPG、PDF、播放程序并上传，进度显示在菜单右侧
        /// </summary>
        public ProductRelease Publish(ReleaseType release, string folder, string music, int quality, Size imageSize)
        {
            ProductRelease productRelease = new ProductRelease(release);
            productRelease.OutPutFilePath = folder;
            productRelease.MusicFilePath = music;
            productRelease.ImageQu = quality;
            productRelease.ImageSize = imageSize;
            // Pages are copied into a new list, so the release works on the pages the album holds
            // at this call.
            productRelease.Pages = new List<PhotoBookPage>(this.photoBook);
            // The progress text is taken from UserState of the progress event's arguments.
            productRelease.ReleaseProgressChanged += (s, e) => this.exportStatus.Text = (string)((ProgressChangedEventArgs)e).UserState;
            productRelease.DoWork();
            return productRelease;
        }

        /// <summary>
        /// 以程序的PowerPoint模板把各页导出为演示文稿
        /// </summary>
        public ProductReleaseIndex ExportPowerPoint(string file)
        {
            // Each page is rendered through GetPage1280Image. The application control is disposed
            // once the presentation has been written.
            ProductReleaseIndex releaseIndex = new ProductReleaseIndex();
            using (ApplicationControl control = new ApplicationControl())
                control.CreatePPt(this.photoBook.ToArray(), file, ProductRelease.GetPage1280Image, releaseIndex);
            return releaseIndex;
        }

        private void publishMenu_Click(object sender, EventArgs e)
        {
            using (Form dialog = new Form())
            {
                dialog.Text = "发布";
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.MinimizeBox = dialog.MaximizeBox = false;
                dialog.ClientSize = new Size(440, 170);
                // Item order sets the flag bits at the end of the dialog: JPG 1, PDF 2, 播放程序 4, 上传
                // 8. For example, JPG and 上传 checked give 1 | 8 = 9.
                CheckedListBox kinds = new CheckedListBox { Bounds = new Rectangle(10, 10, 130, 76), CheckOnClick = true };
                kinds.Items.AddRange(new object[] { "JPG", "PDF", "播放程序", "上传" });
                kinds.SetItemChecked(0, true);
                TextBox folder = new TextBox { Bounds = new Rectangle(200, 10, 200, 23) };
                TextBox music = new TextBox { Bounds = new Rectangle(200, 40, 200, 23) };
                NumericUpDown quality = new NumericUpDown { Bounds = new Rectangle(200, 70, 60, 23), Minimum = 1, Maximum = 100, Value = 90 };
                ComboBox size = new ComboBox { Bounds = new Rectangle(300, 70, 100, 23), DropDownStyle = ComboBoxStyle.DropDownList };
                size.Items.AddRange(new object[] { "800 × 600", "1280 × 960" });
                size.SelectedIndex = 0;
                Button pickFolder = new Button { Bounds = new Rectangle(405, 10, 28, 23), Text = "…" };
                pickFolder.Click += (s, a) =>
                {
                    using (FolderBrowserDialog browser = new FolderBrowserDialog())
                        if (browser.ShowDialog(dialog) == DialogResult.OK) folder.Text = browser.SelectedPath;
                };
                Button pickMusic = new Button { Bounds = new Rectangle(405, 40, 28, 23), Text = "…" };
                pickMusic.Click += (s, a) =>
                {
                    using (OpenFileDialog open = new OpenFileDialog())
                        if (open.ShowDialog(dialog) == DialogResult.OK) music.Text = open.FileName;
                };
                Button ok = new Button { Bounds = new Rectangle(270, 130, 75, 28), Text = "发布", DialogResult = DialogResult.OK };
                Button cancel = new Button { Bounds = new Rectangle(355, 130, 75, 28), Text = "取消", DialogResult = DialogResult.Cancel };
                dialog.Controls.AddRange(new Control[] { kinds, new Label { Bounds = new Rectangle(150, 13, 50, 20), Text = "文件夹" }, folder, pickFolder,
                    new Label { Bounds = new Rectangle(150, 43, 50, 20), Text = "音乐" }, music, pickMusic,
                    new Label { Bounds = new Rectangle(150, 73, 50, 20), Text = "质量" }, quality, size, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                // Cancelling, or leaving the folder empty, publishes nothing. An empty music box
                // passes an empty string, not null as the PDF command does.
                if (dialog.ShowDialog(this) != DialogResult.OK || folder.Text == "") return;
                ReleaseType release = 0;
                foreach (int index in kinds.CheckedIndices) release |= (ReleaseType)(1 << index);
                // Size choice 0 gives 800×600; the other choice gives 1280×960.
                Publish(release, folder.Text, music.Text, (int)quality.Value, size.SelectedIndex == 0 ? new Size(800, 600) : new Size(1280, 960));
            }
        }

        /// <summary>
        /// 在帮助窗口的面板中启动帮助程序
        /// </summary>
        public HelpAppcontrol ShowHelpProgram(string processinfo)
        {
            // The help window is owned by the main window but not modal. RunApp is called after
            // Show, so the panel is already on screen when the program starts.
            Form helpWindow = new Form();
            helpWindow.Text = "帮助";
            helpWindow.ClientSize = new Size(640, 540);
            HelpAppcontrol helpControl = new HelpAppcontrol();
            helpWindow.Controls.Add(helpControl);
            helpWindow.Show(this);
            helpControl.RunApp(processinfo);
            return helpControl;
        }
    }
}
