/*
 * Windows Forms test window that hosts a PhotoEditorCtrl, two buttons and an open-file dialog,
 * with button click handlers and an OperatingOver handler that receives PhotoChangedEventArgs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ePhotoMaker
{
    public class FormTest2 : Form
    {
        private IContainer components;

        /// <summary>
        /// This is the editor control under test; PhotoEditorCtrl1_OperatingOver is the handler for
        /// its PhotoChangedEventArgs notifications.
        /// </summary>
        private PhotoEditorCtrl photoEditorCtrl1;

        private Button button3;

        private Button button4;

        private OpenFileDialog openFileDialog1;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.photoEditorCtrl1 = new PhotoEditorCtrl();
            this.button3 = new Button();
            this.button4 = new Button();
            this.openFileDialog1 = new OpenFileDialog();
            this.SuspendLayout();
            this.photoEditorCtrl1.Location = new Point(8, 8);
            this.photoEditorCtrl1.Size = new Size(560, 420);
            this.photoEditorCtrl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.photoEditorCtrl1.OperatingOver += new EventHandler<PhotoChangedEventArgs>(this.PhotoEditorCtrl1_OperatingOver);
            this.button3.Location = new Point(576, 8);
            this.button3.Size = new Size(96, 28);
            this.button3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button3.Text = "打开图片";
            this.button3.Click += new EventHandler(this.button3_Click);
            this.button4.Location = new Point(576, 44);
            this.button4.Size = new Size(96, 28);
            this.button4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button4.Text = "button4";
            this.openFileDialog1.Filter = "图片|*.jpg;*.jpeg;*.png;*.bmp;*.gif|所有文件|*.*";
            this.ClientSize = new Size(680, 436);
            this.Controls.Add(this.photoEditorCtrl1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.Text = "FormTest2";
            this.ResumeLayout(false);
        }

        public FormTest2()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                OpenImage(openFileDialog1.FileName);
            }
        }

        /// <summary>
        /// 把选中的图片放进编辑器
        /// </summary>
        public void OpenImage(string fileName)
        {
            ((PhotoObject)photoEditorCtrl1.InsertObject(null, -1)).setImageFileName(fileName, true);
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        private void PhotoEditorCtrl1_OperatingOver(object sender, PhotoChangedEventArgs e)
        {
            this.Text = "FormTest2 (" + photoEditorCtrl1.PageObject.objectsEX_list.Count + ")";
        }

        private void button5_Click(object sender, EventArgs e)
        {
        }

        private void button7_Click(object sender, EventArgs e)
        {
        }

        private void button18_Click(object sender, EventArgs e)
        {
        }
    }
}
