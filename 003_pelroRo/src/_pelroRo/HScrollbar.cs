/*
 * Implements a horizontal slider whose range, step sizes and skin images are public properties,
 * and whose setters clamp each value and then call Invalidate to request a repaint. The
 * constructor first runs InitializeComponent, which creates an enabled Timer whose ticks go to
 * OnTimerTick. It then fixes the height and hooks the mouse and resize events to the class's
 * handlers. Setting Value turns the value into a thumb offset in pixels, in proportion to the
 * track, and raises ValueChanged.
 * Scroll is raised only when the value lands on Maximum. The AutoSize property always reports
 * true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

using _fenmeVikSkin;
using Designers;
namespace _pelroRo
{
    /// <summary>
    /// 水平滑动条控件，风格类似Windows Media Player
    /// </summary>  
    [Designer(typeof(ScrollbarDesigner))]
    public partial class HScrollbar : UserControl
    {
        #region 公共事件区
        /// <summary>
        /// Scroll事件
        /// </summary>
        public new event EventHandler Scroll;
        /// <summary>
        /// ValueChanged事件
        /// </summary>
        public event EventHandler ValueChanged;
        #endregion

        #region 私有变量区
        protected Color moChannelColor;
        protected Image moUpArrowImage;
        protected Image moDownArrowImage;
        protected Image moThumbArrowImage;
        protected Image moThumbTopImage;
        protected Image moThumbTopSpanImage;
        protected Image moThumbBottomImage;
        protected Image moThumbBottomSpanImage;
        protected Image moThumbMiddleImage;
        protected Image moTrackTopImage;
        protected Image moTrackSpanImage;
        protected Image moTrackBottomImage;
        /// <summary>
        /// Range fields: the property setters keep Minimum &lt;= Value &lt;= Maximum and cap
        /// LargeChange to Maximum - Minimum. Writing these protected fields directly from a
        /// subclass skips those clamps.
        /// </summary>
        protected int moLargeChange;
        protected int moSmallChange;
        protected int moMinimum;
        protected int moMaximum;
        protected int moValue;
        /// <summary>
        /// Thumb length in pixels. The Value setter adds it to moThumbTop when it caps the thumb
        /// inside the control width.
        /// </summary>
        private int mnThumbSize;
        /// <summary>
        /// Thumb offset in pixels. The Value setter derives it from the value's place in the range,
        /// in proportion to the track the thumb can travel.
        /// </summary>
        protected int moThumbTop;
        protected Boolean moAutoSize;
        private Boolean mbScrolling;
        private Boolean mbThumbScrolling;
        private Timer mobTimer;
        private Boolean mbLargeDecPressed;
        private Boolean mbLargeIncPressed;
        private Boolean mbThumbPressed;
        #endregion

        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        public HScrollbar()
        {
            // Must run before anything else here, because it creates mobTimer and attaches its
            // Tick handler.
            InitializeComponent();
            // Keeps the current width but forces the height to 17 pixels.
            base.Size = new System.Drawing.Size(base.Width, 17);
            base.MouseDown += new MouseEventHandler(this.OnHScrollbarMouseDown);
            // Wheel input goes to the same handler as mouse movement, not to a separate wheel
            // handler.
            base.MouseWheel += new MouseEventHandler(this.OnHScrollbarMouseMove);
            base.MouseMove += new MouseEventHandler(this.OnHScrollbarMouseMove);
            base.MouseLeave += new EventHandler(this.OnHScrollbarMouseLeave);
            base.MouseUp += new MouseEventHandler(this.OnHScrollbarMouseUp);
            base.Resize += new EventHandler(this.OnHScrollbarResize);
        }
        #endregion

        #region 公共属性区
        #region 绿色滚动条属性：LargeChange
        /// <summary>
        /// 属性值——绿色滑动条大小与滑动条长度比例
        /// </summary>
        [Category("Behavior"), Description("LargeChange"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public int LargeChange
        {
            get { return moLargeChange; }
            set
            {
                // Negative values are dropped silently: the field keeps its old value and nothing
                // is repainted.
                if (value >= 0)
                {
                    if (moMaximum - moMinimum >= 0)
                    {
                        // Caps the step at the whole range. For example, with Minimum 0 and
                        // Maximum 100, setting 150 stores 100.
                        if (value > (moMaximum - moMinimum))
                            moLargeChange = (moMaximum - moMinimum);
                        else
                            moLargeChange = value;
                    }
                    else
                    {
                        // Only reached if Maximum is below Minimum. In that case the value is
                        // stored as given, with no cap.
                        moLargeChange = value;
                    }
                    base.Invalidate();
                }
            }
        }
        #endregion

        #region 绿色滚动条属性：SmallChange
        /// <summary>
        /// 属性值——绿色滑动条移动单位像素
        /// </summary>
        [Category("Behavior"), Description("SmallChange"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public int SmallChange
        {
            get { return moSmallChange; }
            set
            {
                // Same rules as LargeChange: negatives are ignored, and the step is capped at
                // Maximum - Minimum.
                if (value >= 0)
                {
                    if (moMaximum - moMinimum >= 0)
                    {
                        if (value > (moMaximum - moMinimum))
                            moSmallChange = (moMaximum - moMinimum);
                        else
                            moSmallChange = value;
                    }
                    else
                    {
                        moSmallChange = value;
                    }
                    base.Invalidate();
                }
            }
        }
        #endregion

        #region 绿色滚动条属性：Minimum
        /// <summary>
        /// 属性值——绿色滑动条最小值
        /// </summary>
        [Category("Behavior"), Description("Minimum"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public int Minimum
        {
            get { return moMinimum; }
            set
            {
                if (value >= 0)
                {
                    // Minimum can never pass Maximum. For example, with Maximum 50, setting 80
                    // stores 50.
                    if (value > moMaximum)
                        moMinimum = moMaximum;
                    else
                        moMinimum = value;
                    // Pulls Value up with the new Minimum directly, so ValueChanged is not raised.
                    if (moValue < moMinimum)
                        moValue = moMinimum;
                    // Shrinks LargeChange when the narrower range can no longer hold it.
                    // SmallChange is left as it is.
                    if (moMaximum - moMinimum < moLargeChange)
                    {
                        moLargeChange = moMaximum - moMinimum;
                    }
                    base.Invalidate();
                }
            }
        }
        #endregion

        #region 绿色滚动条属性：Maximum
        /// <summary>
        /// 属性值——绿色滑动条最大值
        /// </summary>
        [Category("Behavior"), Description("Maximum"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public int Maximum
        {
            get { return moMaximum; }
            set
            {
                if (value >= 0)
                {
                    // Maximum can never drop below Minimum. Value is then pulled down and
                    // LargeChange is shrunk, in the same way as the Minimum setter does.
                    if (value < moMinimum)
                        moMaximum = moMinimum;
                    else
                        moMaximum = value;
                    if (moValue > moMaximum)
                        moValue = moMaximum;
                    if (moMaximum - moMinimum < moLargeChange)
                    {
                        moLargeChange = moMaximum - moMinimum;
                    }
                    base.Invalidate();
                }
            }
        }
        #endregion

        #region 绿色滚动条属性：Value
        /// <summary>
        /// 属性值——绿色滑动条当前值
        /// </summary>
        [Category("Behavior"), Description("Value"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public int Value
        {
            get
            {
                return moValue;
            }
            set
            {
                // Negative input is ignored. Input outside the range is clamped to Minimum or
                // Maximum before it is stored.
                if (value >= 0)
                {
                    if (value < moMinimum)
                        moValue = moMinimum;
                    else if (value > moMaximum)
                        moValue = moMaximum;
                    else
                        moValue = value;
                    // Example: Width 200 and thumb size 11 leave a travel of 141 pixels; with
                    // range 0 to 1000, Value 500 puts the thumb 70 pixels in. Value 5 with
                    // Minimum 10 is first clamped to 10, which gives 0.
                    moThumbTop = moMaximum == moMinimum ? 0 : (int)((long)(moValue - moMinimum) * (base.Width - 48 - mnThumbSize) / (moMaximum - moMinimum));
                    // 滚动条最多只能滑动这些距离
                    // 否则会画出界来
                    if (moThumbTop + mnThumbSize > base.Width - 48)
                    {
                        // Example: Width 200 and thumb size 20 allow at most 132, which the
                        // offset above never passes; only a control narrower than 48 pixels plus
                        // the thumb is capped here.
                        moThumbTop = base.Width - 48 - mnThumbSize;
                    }
                    base.Invalidate();
                    // Raised on every accepted set, even when the value did not change, and always
                    // with null event arguments.
                    if (ValueChanged != null)
                        ValueChanged(this, null);
                    // Scroll fires only when the clamped value equals Maximum, not on other moves.
                    if (moValue == moMaximum && Scroll != null)
                        Scroll(this, null);
                }
            }
        }
        #endregion

        #region 图片属性：ChannelColor
        /// <summary>
        /// 属性——色条颜色
        /// </summary>
        [Category("Skin"), Description("Channel Color"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public Color ChannelColor
        {
            get { return moChannelColor; }
            set
            {
                moChannelColor = value;
                base.Invalidate();
            }
        }
        #endregion

        #region 图片属性：UpArrowImage
        /// <summary>
        /// 属性值——绿色滑动条向上滑动图片
        /// </summary>
        [Category("Skin"), Description("Up Arrow Graphic"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public Image UpArrowImage
        {
            get { return moUpArrowImage; }
            set
            {
                moUpArrowImage = value;
                base.Invalidate();
            }
        }
        #endregion

        #region 图片属性：DownArrowImage
        /// <summary>
        /// 属性值——绿色滑动条向下滑动图片
        /// </summary>
        [Category("Skin"), Description("Up Arrow Graphic"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public Image DownArrowImage
        {
            get { return moDownArrowImage; }
            set
            {
                moDownArrowImage = value;
                base.Invalidate();
            }
        }
        #endregion

        #region 图片属性：ThumbTopImage
        /// <summary>
        /// 属性值——绿色滑动顶部滑块图片
        /// </summary>
        [Category("Skin"), Description("Up Arrow Graphic"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public Image ThumbTopImage
        {
            get { return moThumbTopImage; }
            set
            {
                moThumbTopImage = value;
                base.Invalidate();
            }
        }
        #endregion

        #region 图片属性：ThumbTopSpanImage
        /// <summary>
        /// 属性值——绿色滑动条顶部图片中部可重复多次补齐的图片
        /// </summary>
        [Category("Skin"), Description("Up Arrow Graphic"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public Image ThumbTopSpanImage
        {
            get { return moThumbTopSpanImage; }
            set
            {
                moThumbTopSpanImage = value;
                base.Invalidate();
            }
        }
        #endregion

        #region 图片属性：ThumbBottomImage
        /// <summary>
        /// 属性值——绿色滑动条底部图片
        /// </summary>
        [Category("Skin"), Description("Up Arrow Graphic"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public Image ThumbBottomImage
        {
            get { return moThumbBottomImage; }
            set
            {
                moThumbBottomImage = value;
                base.Invalidate();
            }
        }
        #endregion

        #region 图片属性：ThumbBottomSpanImage
        /// <summary>
        /// 属性值——绿色滑动条底图片中部可重复多次补齐的图片
        /// </summary>
        [Category("Skin"), Description("Up Arrow Graphic"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public Image ThumbBottomSpanImage
        {
            get { return moThumbBottomSpanImage; }
            set
            {
                moThumbBottomSpanImage = value;
                base.Invalidate();
            }
        }
        #endregion

        #region 图片属性：ThumbMiddleImage
        /// <summary>
        /// 属性值——绿色滑动条中部图片
        /// </summary>
        [Category("Skin"), Description("Up Arrow Graphic"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public Image ThumbMiddleImage
        {
            get { return moThumbMiddleImage; }
            set
            {
                moThumbMiddleImage = value;
                base.Invalidate();
            }
        }
        #endregion

        #region 图片属性：TrackTopImage
        /// <summary>
        /// 属性值——色条顶部图片
        /// </summary>
        [Category("Skin"), Description("Up Arrow Graphic"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public Image TrackTopImage
        {
            get { return moTrackTopImage; }
            set
            {
                moTrackTopImage = value;
                base.Invalidate();
            }
        }
        #endregion

        #region 图片属性：TrackSpanImage
        /// <summary>
        /// 属性值——绿色滑动条色条中部图片
        /// </summary>
        [Category("Skin"), Description("Up Arrow Graphic"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public Image TrackSpanImage
        {
            get { return moTrackSpanImage; }
            set
            {
                moTrackSpanImage = value;
                base.Invalidate();
            }
        }
        #endregion

        #region 图片属性：TrackBottomImage
        /// <summary>
        /// 属性值——色条底部图片
        /// </summary>
        [Category("Skin"), Description("Up Arrow Graphic"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
        public Image TrackBottomImage
        {
            get { return moTrackBottomImage; }
            set
            {
                moTrackBottomImage = value;
                base.Invalidate();
            }
        }
        #endregion
        #endregion

        #region 绿色滚动条属性：AutoSize
        public override bool AutoSize
        {
            // Always returns true, whatever was assigned.
            get { return true; }
            set
            {
                // The assigned value is ignored and the field is always set to true.
                moAutoSize = true;
                Invalidate();
            }
        }
        #endregion

        #region 事件处理区
        /// <summary>
        /// 按在滑块上开始拖动，按在滑块两侧的色条上按LargeChange移动，按住时由计时器继续移动
        /// </summary>
        private void OnHScrollbarMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // 滑块画在左端24像素之后，见Value属性中的Width - 48
            int nThumbLeft = 24 + moThumbTop;
            mbLargeDecPressed = e.X < nThumbLeft;
            mbLargeIncPressed = e.X >= nThumbLeft + mnThumbSize;
            mbThumbPressed = !mbLargeDecPressed && !mbLargeIncPressed;
            OnTimerTick(this, EventArgs.Empty);
            // 按住一段时间后计时器才接着移动，通常的单击只移动一次
            mobTimer.Stop();
            mobTimer.Interval = 300;
            mobTimer.Start();
        }

        /// <summary>
        /// 拖动滑块时按鼠标在色条上的位置按比例设置Value，滚轮按SmallChange移动
        /// </summary>
        private void OnHScrollbarMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Delta != 0)
                Value = Math.Max(moMinimum, moValue - Math.Sign(e.Delta) * moSmallChange);
            else if (mbThumbPressed)
                Value = Math.Max(moMinimum, moMinimum + (int)((long)(e.X - 24 - mnThumbSize / 2) * (moMaximum - moMinimum) / Math.Max(1, base.Width - 48 - mnThumbSize)));
        }

        private void OnHScrollbarMouseLeave(object sender, EventArgs e)
        {
            OnHScrollbarMouseUp(sender, null);
        }

        private void OnHScrollbarMouseUp(object sender, MouseEventArgs e)
        {
            mbLargeDecPressed = false;
            mbLargeIncPressed = false;
            mbThumbPressed = false;
        }

        /// <summary>
        /// 滑块宽度取滑块图片的宽度（未设置时11像素），并按新的宽度重新放置滑块
        /// </summary>
        private void OnHScrollbarResize(object sender, EventArgs e)
        {
            mnThumbSize = 11;
            if (moThumbMiddleImage != null)
                mnThumbSize = moThumbMiddleImage.Width + (moThumbTopImage == null ? 0 : moThumbTopImage.Width) + (moThumbBottomImage == null ? 0 : moThumbBottomImage.Width);
            Value = moValue;
        }

        /// <summary>
        /// 按住色条时每次再移动一个LargeChange，直到两端
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            mobTimer.Interval = 100;
            if (mbLargeDecPressed && moValue > moMinimum)
                Value = Math.Max(moMinimum, moValue - moLargeChange);
            else if (mbLargeIncPressed && moValue < moMaximum)
                Value = moValue + moLargeChange;
        }
        #endregion

        #region 绘制
        /// <summary>
        /// 画色条和滑块：设置了皮肤图片时用图片，否则用ChannelColor
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int nTrackHeight = moTrackSpanImage == null ? 5 : moTrackSpanImage.Height;
            Rectangle rcTrack = new Rectangle(24, (base.Height - nTrackHeight) / 2, base.Width - 48, nTrackHeight);
            Rectangle rcThumb = new Rectangle(24 + moThumbTop, 0, mnThumbSize, base.Height);
            if (moTrackSpanImage != null)
                DrawSkin(g, rcTrack, moTrackTopImage, moTrackSpanImage, moTrackBottomImage);
            else
                using (SolidBrush brush = new SolidBrush(moChannelColor))
                    g.FillRectangle(brush, rcTrack);
            if (moThumbMiddleImage != null)
                DrawSkin(g, rcThumb, moThumbTopImage, moThumbMiddleImage, moThumbBottomImage);
            else
                using (SolidBrush brush = new SolidBrush(ControlPaint.Dark(moChannelColor)))
                    g.FillRectangle(brush, rcThumb);
        }

        /// <summary>
        /// 左右两端图片按原宽度画，中间图片拉伸补齐
        /// </summary>
        private static void DrawSkin(Graphics g, Rectangle rc, Image left, Image middle, Image right)
        {
            int nLeft = left == null ? 0 : left.Width;
            int nRight = right == null ? 0 : right.Width;
            if (left != null)
                g.DrawImage(left, rc.X, rc.Y, nLeft, rc.Height);
            g.DrawImage(middle, rc.X + nLeft, rc.Y, rc.Width - nLeft - nRight, rc.Height);
            if (right != null)
                g.DrawImage(right, rc.Right - nRight, rc.Y, nRight, rc.Height);
        }
        #endregion
    }
}
