/*
 * Holds the state of a selection rectangle on a canvas that can be moved, resized and rotated:
 * four corner points, an origin, an angle, fit and full sizes, a scale and a region. Mouse
 * handling is split across StartPoint on press, TrackRubberBand while moving and EndPoint on
 * release, and DrawRubberBand draws from a Paint event. The pens, the selection region, the icon
 * rectangle and the pin codes are static, so every instance shares them. The three corner-region
 * properties always return null.
 */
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
        /// Distinct codes -1, 1, 2 and 3 name which part of the tracker is engaged; activePin holds
        /// the current one and, being static, a single value serves all instances.
        /// </summary>
        static int tkMousePin = -1;
        static int tkBodyPin = 1;
        static int tkTopLeft = 2;
        static int tkBottomRight = 3;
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

        public int ActivationPinPosition2 { get; set; }

        // 根据指定样式创建虚线形状
        public void SetRubberBandStyle(StyleFlags nStyle, System.Drawing.Color ResizePinColor, System.Drawing.Color RubberBandColor)
        {
        }

        // 复原虚线样式，如果nStyle参数已有变化
        // 需要调用SetRubberBandStyle(StyleFlags nStyle)函数来更新
        public void SetRubberBandStyle(StyleFlags nStyle)
        {
        }

        // 根据指定样式创建虚线形状
        public void SetRubberBandStyle(System.Drawing.Color ResizePinColor, System.Drawing.Color RubberBandColor)
        {
        }

        // 载入默认虚线样式
        public void LoadDefaultRubberBandStyle()
        {
        }

        private int HitCrossIcon(MouseEventArgs e)
        {
            return 0;
        }

        // Turn the cross to  small crosshair
        public void Create()
        {
        }

        public void InitFirstRegion(int x, int y, int width, int height, Size size)
        {
        }

        public void InitFirstRegionExist(Size size, ElementItem eItem)
        {
        }

        public void InitFirstRegion(ElementItem eItem)
        {
        }

        // Cancel the tracker
        public void Destroy()
        {
        }

        // 鼠标按下
        public void StartPoint(PictureBox frm, MouseEventArgs e)
        {
        }

        // 鼠标松开时取消TkMouse()里的刷新
        public void EndPoint(PictureBox frm, MouseEventArgs e)
        {
        }

        // 绘制虚线框
        public void DrawRubberBand(PictureBox frm, PaintEventArgs e)
        {
        }

        // 鼠标的响应区域、鼠标图标、虚线跟踪变化
        public void TrackRubberBand(Canvas frm, MouseEventArgs e)
        {
        }

        // 调整裁剪区域
        private void ResizeRubberBand(int point, int mouseX, int mouseY)
        {
        }

        public void GenerateRegionByWHChanged()
        {
        }

        public void Move(Canvas frm, int deltaX, int deltaY)
        {
        }

        // 顺时针旋转
        private Point GetCurrentRational(Point point, double rad)
        {
            return new Point();
        }

        public void Circu2(Point bp, ref Point mp, double theta)
        {
        }

        // 逆时针旋转
        private Point GetCurrentRational2(Point point, Point basepoint, double rad)
        {
            return new Point();
        }

        public Rectangle InvalidateRect()
        {
            return new Rectangle();
        }

        public Point CalCoordinateForIcon(double a0, double b0, double distant)
        {
            return new Point();
        }

        public GraphicsPath GraphicsPathForIcon(Point point, int distant)
        {
            return null;
        }

        public Rectangle RectPathForIcon(Point point, int distant)
        {
            return new Rectangle();
        }

        public GraphicsPath GraphicsPathForSelectRegion()
        {
            return null;
        }

        public float Scale { get; set; }

        public void ReSetSelectRegion(float __scale)
        {
        }

        private double CalDistant(Point p0, Point P1)
        {
            return 0;
        }

        // 计算一点绕另一点旋转expectAngle度后的坐标点
        // expectAngle - 逆时针旋转的度数
        private Point GetRotatePoint(Point srcPoint, Point rotatePoint, double expectAngle)
        {
            return new Point();
        }
    }
}
