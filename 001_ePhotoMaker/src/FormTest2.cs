/*
 * Windows Forms test window that hosts a PhotoEditorCtrl, two buttons and an open-file dialog,
 * with button click handlers and an OperatingOver handler that receives PhotoChangedEventArgs.
 */
using System;
using System.ComponentModel;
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
        }

        private void InitializeComponent()
        {
        }

        public FormTest2()
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void button3_Click(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        private void PhotoEditorCtrl1_OperatingOver(object sender, PhotoChangedEventArgs e)
        {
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
