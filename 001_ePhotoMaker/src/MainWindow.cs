/*
 * The program's main window. Its icon and title image come from WindowConfig.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using _fenmeVik_Configuration;

namespace ePhotoMaker
{
    public class MainWindow : Form
    {
        private MenuStrip menuStrip;
        private PictureBox titlePicture;

        public MainWindow()
        {
            InitializeComponent();
            WindowConfig config = WindowConfig.CreateWindowConfig();
            this.Icon = config.GetMainFormIcon();
            this.titlePicture.Image = config.GetSoftwareTop();
        }

        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.titlePicture = new PictureBox();
            this.titlePicture.Dock = DockStyle.Top;
            this.titlePicture.Height = 48;
            this.titlePicture.SizeMode = PictureBoxSizeMode.Zoom;
            this.Controls.Add(this.titlePicture);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.ClientSize = new Size(1024, 700);
            this.Text = "ePhotoMaker";
        }

        /// <summary>
        /// 模板套用时增加了页面
        /// </summary>
        public void fManager_onPageAdd(int pageCount)
        {
            throw new NotImplementedException();
        }
    }
}
