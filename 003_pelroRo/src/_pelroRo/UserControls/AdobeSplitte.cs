/*
 * A Splitter that, when its parent or its dock changes, works out a color and a pair of gradient
 * points from its parent, and paints itself with that gradient.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using _fenmeVikSkin;

namespace _pelroRo.UserControls
{
    public class AdobeSplitte : Splitter
    {
        #region 重写控件外观

        Color spliteColor;
        Point pt_up, pt_down;
        protected override void OnPaint(PaintEventArgs e)
        {
            // 停靠之前没有算出渐变起止点，不画
            if (pt_up == pt_down)
            {
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(pt_up, pt_down, spliteColor, ControlPaint.Dark(spliteColor)))
            {
                e.Graphics.FillRectangle(brush, base.ClientRectangle);
            }
        }
        /// <summary>
        /// 分隔条默认停靠在左侧，加入父容器时也按父容器算出颜色
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            OnDockChanged(e);
        }
        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            #region 当父容器不存在时直接返回
            if (Parent == null)
            {
                return;
            }
            #endregion
            #region 重新设置控件父容器颜色
            if (Parent.BackColor.IsSystemColor)
            {
                // For a system back color, the side is picked by position. Example: parent width
                // 400, splitter X 150; since 150 < 200, the left color is used.
                this.spliteColor = base.Bounds.Location.X < Parent.Width / 2 ? EnumStyle.LeftSplitterColor : EnumStyle.RightSplitterColor;
            }
            else
            {
                this.spliteColor = Color.FromArgb(255, Parent.BackColor.R, Parent.BackColor.G, Parent.BackColor.B);
            }
            base.Invalidate();
            #endregion
            #region 重新计算控件渐变起始点

            // The gradient runs across the width for left and right docking, and down the height
            // otherwise.
            if (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right)
            {
                pt_up = new Point(0, 0);
                pt_down = new Point(base.Width, 0);
            }
            else
            {
                pt_up = new Point(0, 0);
                pt_down = new Point(0, base.Height);
            }

            #endregion
        }
        #endregion
    }
}
