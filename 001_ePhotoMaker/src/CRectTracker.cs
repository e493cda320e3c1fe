/*
 * Holds the state of a selection rectangle on a canvas that can be moved, resized and rotated:
 * four corner points, an origin, an angle, fit and full sizes, a scale and a region. Mouse
 * handling is split across StartPoint on press, TrackRubberBand while moving and EndPoint on
 * release, and DrawRubberBand draws from a Paint event. The pens, the selection region, the icon
 * rectangle and the pin codes are static, so every instance shares them. The three corner-region
 * properties always return null. Point1 to Point4 are the turned corners, clockwise from the top
 * left; the turn icon stands above the top edge, and only the top-left and bottom-right corners
 * are pins that resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ePhotoMaker
{
    public class CRectTracker
    {
        /// <summary>
        /// Each value is a distinct power of two, so styles combine with bitwise OR; for example
        /// SolidLine | ResizePinAutoHide is 8 + 2 = 10, and (style &amp; SolidLine) != 0 picks the
        /// line kind back out.
        /// </summary>
        public enum StyleFlags
        {
            ResizePinNoHide = 1,
            ResizePinAutoHide = 2,
            ResizePinAlwaysHide = 4,
            SolidLine = 8,
            DottedLine = 16
        };

        /// <summary>
        /// These pens are static and shared by all instances, so a style change made through one
        /// tracker shows in every other tracker that draws with them.
        /// </summary>
        static Pen penDottedLine = null;
        static Pen penSolidLine = null;

        float[] patternArray = new float[2];
        float dashOffset = 0;

        /// <summary>
        /// Also static: there is one selection region and one icon rectangle per process, not per
        /// tracker, and this field is separate from the instance SelectRegion property.
        /// </summary>
        static Region selectRegion = null;
        static Rectangle rectIcon = new Rectangle();

        /// <summary>
        /// Distinct codes -1, 1, 2, 3 and 4 name which part of the tracker is engaged; activePin
        /// holds the current one and, being static, a single value serves all instances.
        /// </summary>
        internal static int tkMousePin = -1;
        internal static int tkBodyPin = 1;
        static int tkTopLeft = 2;
        static int tkBottomRight = 3;
        static int tkRotatePin = 4;
        static int iconSize = 8;
        static int activePin;

        /// <summary>
        /// These private points have their own storage, apart from the public Point1 to Point4 and
        /// OriginPoint auto-properties; writing one set does not update the other.
        /// </summary>
        Point p_topLeftPoint;
        Point p_topRightPoint;
        Point p_bottomLeftPoint;
        Point p_bottomRightPoint;
        Point p_originPoint;

        public Point Point1 { get; set; }
        public Point Point2 { get; set; }
        public Point Point3 { get; set; }
        public Point Point4 { get; set; }
        public Point OriginPoint { get; set; }

        double _angle = 0;
        public double Angle { get; set; }

        Size selectRegionFitSize;
        public Size ImageSizeFit { get; set; }

        Size selectRegionSize;
        public Size ImageSize { get; set; }

        public Region SelectRegion { get; set; }
        public Region TopRightRegion
        {
            get { return null; }
        }
        public Region BottomRightRegion
        {
            get { return null; }
        }
        public Region BottomLeftRegion
        {
            get { return null; }
        }

        // 记录光标形状状态的变量
        public StyleFlags m_nStyle = StyleFlags.ResizePinNoHide;

        /// <summary>
        /// Both start at -1, below any pixel coordinate on the canvas, so this starting value can
        /// be told apart from a stored mouse position.
        /// </summary>
        private int _prevPinMouseX = -1;
        private int _prevPinMouseY = -1;

        /// <summary>
        /// The pin that the last StartPoint engaged, one of the codes above.
        /// </summary>
        public int ActivationPinPosition2 { get; set; }

        // 根据指定样式创建虚线形状
        public void SetRubberBandStyle(StyleFlags nStyle, System.Drawing.Color ResizePinColor, System.Drawing.Color RubberBandColor)
        {
            m_nStyle = nStyle;
            penSolidLine = new Pen(ResizePinColor);
            penDottedLine = new Pen(RubberBandColor);
            if ((nStyle & StyleFlags.DottedLine) != 0)
            {
                penDottedLine.DashPattern = patternArray;
                penDottedLine.DashOffset = dashOffset;
            }
        }

        // 复原虚线样式，如果nStyle参数已有变化
        // 需要调用SetRubberBandStyle(StyleFlags nStyle)函数来更新
        public void SetRubberBandStyle(StyleFlags nStyle)
        {
            if (penSolidLine == null)
            {
                LoadDefaultRubberBandStyle();
            }
            SetRubberBandStyle(nStyle, penSolidLine.Color, penDottedLine.Color);
        }

        // 根据指定样式创建虚线形状
        public void SetRubberBandStyle(System.Drawing.Color ResizePinColor, System.Drawing.Color RubberBandColor)
        {
            SetRubberBandStyle(m_nStyle, ResizePinColor, RubberBandColor);
        }

        // 载入默认虚线样式
        public void LoadDefaultRubberBandStyle()
        {
            patternArray[0] = 4;
            patternArray[1] = 2;
            SetRubberBandStyle(StyleFlags.ResizePinNoHide | StyleFlags.DottedLine, Color.DodgerBlue, Color.Black);
        }

        private int HitCrossIcon(MouseEventArgs e)
        {
            return rectIcon.Contains(e.Location) ? 1 : 0;
        }

        // 鼠标所在的部位：旋转图标、两个角、框内或框外
        private int HitPin(MouseEventArgs e)
        {
            if (HitCrossIcon(e) == 1)
            {
                return tkRotatePin;
            }
            if (CalDistant(e.Location, Point1) <= iconSize)
            {
                return tkTopLeft;
            }
            if (CalDistant(e.Location, Point3) <= iconSize)
            {
                return tkBottomRight;
            }
            return selectRegion.IsVisible(e.Location) ? tkBodyPin : tkMousePin;
        }

        // Turn the cross to  small crosshair
        public void Create()
        {
            if (penDottedLine == null)
            {
                LoadDefaultRubberBandStyle();
            }
            if (Scale <= 0)
            {
                Scale = 1;
            }
            activePin = tkMousePin;
            Cursor.Current = Cursors.Cross;
        }

        public void InitFirstRegion(int x, int y, int width, int height, Size size)
        {
            ImageSize = size;
            p_topLeftPoint = new Point(x, y);
            p_bottomRightPoint = new Point(x + width, y + height);
            GenerateRegionByWHChanged();
        }

        public void InitFirstRegionExist(Size size, ElementItem eItem)
        {
            ImageSize = size;
            InitFirstRegion(eItem);
        }

        public void InitFirstRegion(ElementItem eItem)
        {
            Angle = eItem.Angle;
            Rectangle r = eItem.Bounds;
            InitFirstRegion((int)(r.X * Scale), (int)(r.Y * Scale), (int)(r.Width * Scale), (int)(r.Height * Scale), ImageSize);
        }

        // Cancel the tracker
        public void Destroy()
        {
            selectRegion = null;
            SelectRegion = null;
            rectIcon = Rectangle.Empty;
            activePin = tkMousePin;
            ActivationPinPosition2 = tkMousePin;
        }

        // 鼠标按下
        public void StartPoint(PictureBox frm, MouseEventArgs e)
        {
            activePin = SelectRegion == null ? tkMousePin : HitPin(e);
            ActivationPinPosition2 = activePin;
            _prevPinMouseX = e.X;
            _prevPinMouseY = e.Y;
            frm.Invalidate();
        }

        // 鼠标松开时取消TkMouse()里的刷新
        public void EndPoint(PictureBox frm, MouseEventArgs e)
        {
            activePin = tkMousePin;
            _prevPinMouseX = -1;
            _prevPinMouseY = -1;
            frm.Invalidate();
        }

        // 绘制虚线框
        public void DrawRubberBand(PictureBox frm, PaintEventArgs e)
        {
            if (SelectRegion == null)
            {
                return;
            }
            e.Graphics.DrawPolygon(penDottedLine, new Point[] { Point1, Point2, Point3, Point4 });
            if ((m_nStyle & StyleFlags.ResizePinAlwaysHide) == 0 && ((m_nStyle & StyleFlags.ResizePinAutoHide) == 0 || activePin == tkMousePin))
            {
                e.Graphics.DrawRectangle(penSolidLine, RectPathForIcon(Point1, iconSize / 2));
                e.Graphics.DrawRectangle(penSolidLine, RectPathForIcon(Point3, iconSize / 2));
            }
            Point icon = IconPoint();
            e.Graphics.DrawLine(penSolidLine, new Point((Point1.X + Point2.X) / 2, (Point1.Y + Point2.Y) / 2), icon);
            using (GraphicsPath path = GraphicsPathForIcon(icon, iconSize))
            {
                e.Graphics.DrawPath(penSolidLine, path);
            }
        }

        // 鼠标的响应区域、鼠标图标、虚线跟踪变化
        public void TrackRubberBand(Canvas frm, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || activePin == tkMousePin)
            {
                int pin = SelectRegion == null ? tkMousePin : HitPin(e);
                frm.Cursor = pin == tkRotatePin ? Cursors.Hand : pin == tkBodyPin ? Cursors.SizeAll : pin == tkMousePin ? Cursors.Default : Cursors.SizeNWSE;
                return;
            }
            Rectangle before = InvalidateRect();
            if (activePin == tkBodyPin)
            {
                Move(frm, e.X - _prevPinMouseX, e.Y - _prevPinMouseY);
            }
            else if (activePin == tkRotatePin)
            {
                Angle = Math.Atan2(e.X - p_originPoint.X, p_originPoint.Y - e.Y) * 180 / Math.PI;
                GenerateRegionByWHChanged();
            }
            else
            {
                ResizeRubberBand(activePin, e.X, e.Y);
            }
            _prevPinMouseX = e.X;
            _prevPinMouseY = e.Y;
            frm.Invalidate(Rectangle.Union(before, InvalidateRect()));
        }

        // 调整裁剪区域
        private void ResizeRubberBand(int point, int mouseX, int mouseY)
        {
            // The corner across from the pin stays where it is: the mouse is turned back into the
            // box's own axes about that corner, and the new centre turned forward again.
            Point fixedPoint = point == tkTopLeft ? Point3 : Point1;
            int side = point == tkTopLeft ? -1 : 1;
            double rad = Angle * Math.PI / 180;
            Point mouse = GetCurrentRational2(new Point(mouseX, mouseY), fixedPoint, rad);
            int width = Math.Max(2 * iconSize, side * (mouse.X - fixedPoint.X));
            int height = Math.Max(2 * iconSize, side * (mouse.Y - fixedPoint.Y));
            Point origin = GetCurrentRational2(new Point(fixedPoint.X + side * width / 2, fixedPoint.Y + side * height / 2), fixedPoint, -rad);
            p_topLeftPoint = new Point(origin.X - width / 2, origin.Y - height / 2);
            p_bottomRightPoint = new Point(p_topLeftPoint.X + width, p_topLeftPoint.Y + height);
            GenerateRegionByWHChanged();
        }

        public void GenerateRegionByWHChanged()
        {
            p_topRightPoint = new Point(p_bottomRightPoint.X, p_topLeftPoint.Y);
            p_bottomLeftPoint = new Point(p_topLeftPoint.X, p_bottomRightPoint.Y);
            p_originPoint = new Point((p_topLeftPoint.X + p_bottomRightPoint.X) / 2, (p_topLeftPoint.Y + p_bottomRightPoint.Y) / 2);
            selectRegionSize = new Size(p_bottomRightPoint.X - p_topLeftPoint.X, p_bottomRightPoint.Y - p_topLeftPoint.Y);
            double rad = Angle * Math.PI / 180;
            Point1 = GetCurrentRational(p_topLeftPoint, rad);
            Point2 = GetCurrentRational(p_topRightPoint, rad);
            Point3 = GetCurrentRational(p_bottomRightPoint, rad);
            Point4 = GetCurrentRational(p_bottomLeftPoint, rad);
            OriginPoint = p_originPoint;
            using (GraphicsPath path = GraphicsPathForSelectRegion())
            {
                selectRegion = new Region(path);
            }
            SelectRegion = selectRegion;
            rectIcon = RectPathForIcon(IconPoint(), iconSize);
        }

        // 旋转图标的中心：在框的上边之上
        private Point IconPoint()
        {
            return CalCoordinateForIcon(p_originPoint.X, p_originPoint.Y, selectRegionSize.Height / 2 + 3 * iconSize);
        }

        public void Move(Canvas frm, int deltaX, int deltaY)
        {
            Rectangle before = InvalidateRect();
            p_topLeftPoint.Offset(deltaX, deltaY);
            p_bottomRightPoint.Offset(deltaX, deltaY);
            GenerateRegionByWHChanged();
            frm.Invalidate(Rectangle.Union(before, InvalidateRect()));
        }

        // 顺时针旋转
        private Point GetCurrentRational(Point point, double rad)
        {
            return GetCurrentRational2(point, p_originPoint, -rad);
        }

        public void Circu2(Point bp, ref Point mp, double theta)
        {
            mp = GetCurrentRational2(mp, bp, -theta);
        }

        // 逆时针旋转
        private Point GetCurrentRational2(Point point, Point basepoint, double rad)
        {
            double dx = point.X - basepoint.X;
            double dy = point.Y - basepoint.Y;
            return new Point((int)Math.Round(basepoint.X + dx * Math.Cos(rad) + dy * Math.Sin(rad)), (int)Math.Round(basepoint.Y - dx * Math.Sin(rad) + dy * Math.Cos(rad)));
        }

        public Rectangle InvalidateRect()
        {
            Rectangle rect = rectIcon;
            foreach (Point p in new Point[] { Point1, Point2, Point3, Point4 })
            {
                rect = Rectangle.Union(rect, new Rectangle(p, new Size(1, 1)));
            }
            rect.Inflate(iconSize, iconSize);
            return rect;
        }

        public Point CalCoordinateForIcon(double a0, double b0, double distant)
        {
            double rad = Angle * Math.PI / 180;
            return new Point((int)Math.Round(a0 + distant * Math.Sin(rad)), (int)Math.Round(b0 - distant * Math.Cos(rad)));
        }

        public GraphicsPath GraphicsPathForIcon(Point point, int distant)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddEllipse(RectPathForIcon(point, distant));
            return path;
        }

        public Rectangle RectPathForIcon(Point point, int distant)
        {
            return new Rectangle(point.X - distant, point.Y - distant, 2 * distant, 2 * distant);
        }

        public GraphicsPath GraphicsPathForSelectRegion()
        {
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(new Point[] { Point1, Point2, Point3, Point4 });
            return path;
        }

        public float Scale { get; set; }

        public void ReSetSelectRegion(float __scale)
        {
            float k = __scale / Scale;
            p_topLeftPoint = new Point((int)(p_topLeftPoint.X * k), (int)(p_topLeftPoint.Y * k));
            p_bottomRightPoint = new Point((int)(p_bottomRightPoint.X * k), (int)(p_bottomRightPoint.Y * k));
            Scale = __scale;
            GenerateRegionByWHChanged();
        }

        internal double CalDistant(Point p0, Point P1)
        {
            return Math.Sqrt((double)(p0.X - P1.X) * (p0.X - P1.X) + (double)(p0.Y - P1.Y) * (p0.Y - P1.Y));
        }

        // 计算一点绕另一点旋转expectAngle度后的坐标点
        // expectAngle - 逆时针旋转的度数
        private Point GetRotatePoint(Point srcPoint, Point rotatePoint, double expectAngle)
        {
            return GetCurrentRational2(srcPoint, rotatePoint, expectAngle * Math.PI / 180);
        }
    }
}
