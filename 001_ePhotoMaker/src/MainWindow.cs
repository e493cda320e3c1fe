/*
 * The program's main window. Its icon and title image come from WindowConfig. The window is laid
 * out in three panes under the menu: template sets and templates on the left, the page editor and
 * the album pages in the centre, the project's photos on the right. Each area adds its controls
 * and commands in its own part of this class (MainWindow.*.cs), through the Initialize* methods
 * below.
 */
using System.Drawing;
using System.Windows.Forms;
using _fenmeVik_Configuration;
using _lorlaLor.Project;

namespace ePhotoMaker
{
    public partial class MainWindow : Form
    {
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem editMenu;
        private ToolStripMenuItem templateMenu;
        private ToolStripMenuItem exportMenu;
        private ToolStripMenuItem toolsMenu;
        private ToolStripMenuItem helpMenu;
        private PictureBox titlePicture;
        private Panel leftPanel;
        private Panel centerPanel;
        private Panel rightPanel;

        /// <summary>
        /// Shared by the areas: the project's photos, the templates of the chosen set, and the
        /// lists that show them.
        /// </summary>
        private PhotoManager photoManager;
        private TemplateManager templateManager;
        private ListView photosList;
        private ListView templatesList;

        public MainWindow()
        {
            InitializeComponent();
            WindowConfig config = WindowConfig.CreateWindowConfig();
            this.Icon = config.GetMainFormIcon();
            this.titlePicture.Image = config.GetSoftwareTop();
            InitializeRegistration();
            InitializePhotos();
            InitializeTemplates();
            InitializeTemplateSets();
            InitializeEditor();
            InitializePackages();
            InitializeExport();
            InitializeControls();
        }

        partial void InitializeRegistration();
        partial void InitializePhotos();
        partial void InitializeTemplates();
        partial void InitializeTemplateSets();
        partial void InitializeEditor();
        partial void InitializePackages();
        partial void InitializeExport();
        partial void InitializeControls();

        /// <summary>
        /// 显示模板套的模板
        /// </summary>
        partial void ShowTemplates(string templateSetId);

        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.fileMenu = new ToolStripMenuItem("文件(&F)");
            this.editMenu = new ToolStripMenuItem("编辑(&E)");
            this.templateMenu = new ToolStripMenuItem("模板(&T)");
            this.exportMenu = new ToolStripMenuItem("输出(&O)");
            this.toolsMenu = new ToolStripMenuItem("工具(&L)");
            this.helpMenu = new ToolStripMenuItem("帮助(&H)");
            this.menuStrip.Items.AddRange(new ToolStripItem[] { this.fileMenu, this.editMenu, this.templateMenu, this.exportMenu, this.toolsMenu, this.helpMenu });
            this.titlePicture = new PictureBox();
            this.titlePicture.Dock = DockStyle.Top;
            this.titlePicture.Height = 48;
            this.titlePicture.SizeMode = PictureBoxSizeMode.Zoom;
            this.leftPanel = new Panel();
            this.leftPanel.Dock = DockStyle.Left;
            this.leftPanel.Width = 260;
            this.rightPanel = new Panel();
            this.rightPanel.Dock = DockStyle.Right;
            this.rightPanel.Width = 240;
            this.centerPanel = new Panel();
            this.centerPanel.Dock = DockStyle.Fill;
            this.Controls.Add(this.centerPanel);
            this.Controls.Add(this.rightPanel);
            this.Controls.Add(this.leftPanel);
            this.Controls.Add(this.titlePicture);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.ClientSize = new Size(1200, 760);
            this.Text = "ePhotoMaker";
        }

        /// <summary>
        /// 模板套用时增加了页面
        /// </summary>
        public void fManager_onPageAdd(int pageCount)
        {
            PhotoPage page = this.photoManager.PageManager[pageCount - 1];
            page.Index = pageCount;
            ShowEditorPage(page);
            page.Builder.SetTempToControl();
        }
    }
}
