/*
 * Hosts a photo editing control beside a picture box that previews its output, refreshing the
 * preview whenever the control raises a photo-changed event. It also declares button, save and
 * mouse-wheel handlers, and reports every command key as handled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using System.Security.Cryptography;
using System.Runtime.CompilerServices;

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

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }
       
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormTest()
        {
            
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        void p215_btn_Click(object sender, EventArgs e)
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void p815_btn_Click(object sender, EventArgs e)
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void p48_8_btn_Click(object sender, EventArgs e)
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void p35_btn_Click(object sender, EventArgs e)
        {

            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnPhotoChanged(object sender, PhotoChangedEventArgs e)
        {
            // Assigns the bitmap reference the control exposes, so the preview shows whatever
            // m_BmpShow holds at the time of the event.
            picBox.Image = photoEditorCtrl1.m_BmpShow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void defaultSave_Click(object sender, EventArgs e)
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
          // Returning true tells Windows Forms the key was processed, so the base command-key
          // handling, such as menu shortcuts, never runs on this form.
          return true;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        void FormTest_MouseWheel(object sender, EventArgs e)
        {
        }
    }
}
