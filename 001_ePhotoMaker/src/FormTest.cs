/*
 * Hosts a photo editing control beside a picture box that previews its output, refreshing the
 * preview whenever the control raises a photo-changed event. It also declares button, save and
 * mouse-wheel handlers, and leaves command keys to the base handling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using _lorlaLor;
using _lorlaLor.IO;

using System.Security.Cryptography;

namespace ePhotoMaker
{
    public class FormTest : Form
    {
        private IContainer components;

        /// <summary>
        /// Its m_BmpShow bitmap is what OnPhotoChanged shows in the preview.
        /// </summary>
        PhotoEditorCtrl photoEditorCtrl1;

        private Button btn;
        PictureBox picBox;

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
            this.picBox = new PictureBox();
            this.btn = new Button();
            this.SuspendLayout();
            this.photoEditorCtrl1.Location = new Point(8, 8);
            this.photoEditorCtrl1.Size = new Size(480, 360);
            this.photoEditorCtrl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.photoEditorCtrl1.OperatingOver += new EventHandler<PhotoChangedEventArgs>(this.OnPhotoChanged);
            this.picBox.Location = new Point(496, 8);
            this.picBox.Size = new Size(240, 180);
            this.picBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picBox.BorderStyle = BorderStyle.FixedSingle;
            this.picBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.btn.Location = new Point(496, 340);
            this.btn.Size = new Size(96, 28);
            this.btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btn.Text = "保存预览";
            this.btn.Click += new EventHandler(this.defaultSave_Click);
            this.ClientSize = new Size(744, 376);
            this.Controls.Add(this.photoEditorCtrl1);
            this.Controls.Add(this.picBox);
            this.Controls.Add(this.btn);
            this.Text = "FormTest";
            this.MouseWheel += new MouseEventHandler(this.FormTest_MouseWheel);
            this.ResumeLayout(false);
        }
       
        public FormTest()
        {
            InitializeComponent();
        }



        void p215_btn_Click(object sender, EventArgs e)
        {
            
        }

        void p815_btn_Click(object sender, EventArgs e)
        {
            
        }

        void p48_8_btn_Click(object sender, EventArgs e)
        {
            
        }

        void p35_btn_Click(object sender, EventArgs e)
        {

            
        }

        void OnPhotoChanged(object sender, PhotoChangedEventArgs e)
        {
            // Assigns the bitmap reference the control exposes, so the preview shows whatever
            // m_BmpShow holds at the time of the event.
            picBox.Image = photoEditorCtrl1.m_BmpShow;
        }

        private void defaultSave_Click(object sender, EventArgs e)
        {
            // 预览保存到程序数据目录下的 preview.jpg（程序启动时已建好该目录）
            if (picBox.Image != null)
            {
                MyFileOperator.SaveImage(picBox.Image, Default.ApplicationDataPath + @"\preview.jpg");
            }
        }


        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
          // The base command-key handling runs, so keys still reach the form's controls and
          // shortcuts.
          return base.ProcessCmdKey(ref msg, keyData);
        }



        void FormTest_MouseWheel(object sender, EventArgs e)
        {
            // 滚轮缩放预览
            int step = ((MouseEventArgs)e).Delta / 12;
            picBox.Size = new Size(Math.Max(40, picBox.Width + step), Math.Max(30, picBox.Height + step * 3 / 4));
        }
    }
}
