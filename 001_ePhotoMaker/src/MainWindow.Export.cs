/*
 * Export and publishing: the album's pages to PDF or PowerPoint, publishing the album (JPG pages,
 * PDF, player program, upload), and the help program, run in a panel of its own window. The help
 * program is named by help.xml in the program's folder (basenode/ExeName, basenode/PPt_Template);
 * without it the panel shows its placeholder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using _lorlaLor;
using _lorlaLor.Product;

namespace ePhotoMaker
{
    public partial class MainWindow
    {
        partial void InitializeExport()
        {
            this.helpMenu.DropDownItems.Add("帮助程序…", null, (s, e) =>
            {
                string file = Path.Combine(Default.ApplicationStartPath, Default.HelpFileName + ".xml");
                ShowHelpProgram(File.Exists(file) ? File.ReadAllText(file) : "");
            });
        }

        /// <summary>
        /// 在帮助窗口的面板中启动帮助程序
        /// </summary>
        public HelpAppcontrol ShowHelpProgram(string processinfo)
        {
            Form helpWindow = new Form();
            helpWindow.Text = "帮助";
            helpWindow.ClientSize = new System.Drawing.Size(640, 540);
            HelpAppcontrol helpControl = new HelpAppcontrol();
            helpWindow.Controls.Add(helpControl);
            helpWindow.Show(this);
            helpControl.RunApp(processinfo);
            return helpControl;
        }
    }
}
