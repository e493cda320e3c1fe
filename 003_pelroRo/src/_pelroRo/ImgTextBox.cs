/*
 * A borderless TextBox that overlays a child PictureBox after each paint. On every WM_PAINT it
 * builds a bitmap the size of the client area and fills it with a pale color. on_Pic then paints
 * over it with a LightSkyBlue gradient fill and a one-pixel border, and the box's text is drawn on
 * it, since the PictureBox covers the text box. The bitmap becomes the PictureBox background, the
 * PictureBox is placed 4 pixels right and 1 pixel up, and WM_PRINT asks it to render its client
 * area and background.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace _pelroRo
{
    public class ImgTextBox : TextBox
    {
        //创建与控制绘图用的全局变量
        //设置绘图位置
        private const int WM_PAINT = 15;

        private const int WM_PRINT = 0x317;
        private const int PRF_CLIENT = 4;
        private const int PRF_ERASEBKGND = 8;
        //设置图片框架
        private PictureBox pic = new PictureBox();
        //此class类为了解决调用非托管的代码所定义
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// 构造方法
        /// </summary>
        public ImgTextBox()
        {
            this.BorderStyle = BorderStyle.None;
            //图片框盖住了文本框，在图片框上按下鼠标时让文本框获得焦点
            pic.MouseDown += delegate { Focus(); };
        }
        /// <summary>
        /// 重绘时在文本框上叠加渐变背景图片
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // The base text box handles the message first, so the overlay is drawn after the
            // normal paint.
            base.WndProc(ref m);

            switch (m.Msg)
            {
                case WM_PAINT:
                    {
                        pic.Left = 4;
                        pic.Top = -1;
                        pic.Visible = true;
                        pic.Width = ClientRectangle.Width;
                        pic.Height = ClientRectangle.Height;
                        // A new bitmap is allocated on every paint, at the current client size;
                        // the brush and graphics are disposed once drawn, and the bitmap it
                        // replaces once it is replaced.
                        Bitmap imageout = new Bitmap(pic.Width, pic.Height);
                        Color mycolor = Color.FromArgb(255, 241, 247, 251);
                        SolidBrush mybrush = new SolidBrush(mycolor);
                        Graphics gpr = Graphics.FromImage(imageout);
                        gpr.FillRectangle(mybrush, new Rectangle(0, 0, imageout.Width, imageout.Height));
                        mybrush.Dispose();
                        on_Pic(this, ref imageout);
                        // 图片框盖住了文本框，文字画在渐变图片上，与文本框的文字对齐
                        TextRenderer.DrawText(gpr, Text, Font, new Point(1 - pic.Left, -pic.Top), ForeColor, TextFormatFlags.NoPadding);
                        gpr.Dispose();
                        Image old = pic.BackgroundImage;
                        pic.BackgroundImage = imageout;
                        if (old != null) old.Dispose();
                        pic.BackgroundImageLayout = ImageLayout.Center;
                        Controls.Add(pic);
                        // PRF_CLIENT | PRF_ERASEBKGND is 4 | 8 = 12, asking the PictureBox to draw
                        // its client area and its background.
                        SendMessage(pic.Handle, WM_PRINT, (IntPtr)1, (IntPtr)(PRF_CLIENT | PRF_ERASEBKGND));
                        break;
                    }
            }

        }
        /// <summary>
        /// 设置边框宽度和相应的渐变颜色
        /// </summary>
        private static void on_Pic(Control control, ref Bitmap bitmap)
        {
            #region 分别渐变半圆的区，总矩形的区
            // The gradient rectangle is taken in screen coordinates, not in bitmap coordinates.
            Rectangle rectangleBounds = control.RectangleToScreen(control.ClientRectangle);
            Color color = System.Drawing.Color.LightSkyBlue;
            LinearGradientBrush brush = new LinearGradientBrush(rectangleBounds,
                color,
                color,
                90);
            // GDI+ requires Factors and Positions to have the same length, here five. Positions
            // must start at 0 and end at 1.
            float[] factors ={ 0.0f + .01f, 0.45F - .01f, 0.55F + .01f, 1 - .01f, 1.0f - .01f };
            float[] positions ={ 0.0f, 0.45F, 0.55F, 0.9F, 1f };
            Blend FocusBlend = new Blend();                                                     //定义Blend
            FocusBlend.Factors = factors;
            FocusBlend.Positions = positions;
            brush.Blend = FocusBlend;                                                        //如果效果不理想可以修改Blend的Factors和Positions属性
            brush.WrapMode = System.Drawing.Drawing2D.WrapMode.TileFlipXY;
            #endregion
            #region 设置边框的宽度和矩形区域
            Graphics bg = Graphics.FromImage(bitmap);
            bg.FillRectangle(brush, new RectangleF(0, 0, bitmap.Width, bitmap.Height));
            Pen myPen = new Pen(System.Drawing.Color.LightSkyBlue);
            // The border is inset by one pixel so the pen stays inside the bitmap. For a 100×20
            // bitmap, the rectangle spans 0–99 by 0–19.
            bg.DrawRectangle(myPen, new Rectangle(0, 0, bitmap.Width - 1, bitmap.Height - 1));
            myPen.Dispose();
            bg.Dispose();
            brush.Dispose();
            #endregion
        }
    }
}
