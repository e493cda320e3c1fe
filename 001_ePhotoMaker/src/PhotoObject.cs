/*
 * One photo object on a page of the page editor: its picture, its place and size on the page (in
 * the page's virtual units, the template's) and its turn in degrees, clockwise.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using _lorlaLor.IO;

namespace ePhotoMaker
{
    public class PhotoObject
    {
        /// <summary>
        /// Side, in page units, of a photo that no template has placed yet.
        /// </summary>
        private const double FreeSide = 300;

        public int I_Sequence { get; set; }
        public double Virtarwidth { get; set; }
        public double Virtarheight { get; set; }
        public Point Location { get; set; }
        public double Angle { get; set; }
        public string FileName { get; private set; }
        public Image Image { get; private set; }

        /// <summary>
        /// True: the picture keeps its proportion and fills the box, cut at the sides; false: it is
        /// stretched to the box.
        /// </summary>
        public bool Fit { get; set; }

        public Rectangle Bounds
        {
            get { return new Rectangle(Location, new Size((int)Virtarwidth, (int)Virtarheight)); }
        }

        /// <summary>
        /// The editor whose page this photo is on, told when the photo changes.
        /// </summary>
        internal PhotoEditorCtrl Owner { get; set; }

        public void setImageFileName(string fileName, bool fit)
        {
            this.Image = MyFileOperator.ReadImage(fileName);
            this.FileName = fileName;
            this.Fit = fit;
            if (Virtarwidth <= 0 || Virtarheight <= 0)
            {
                double scale = Math.Min(1.0, FreeSide / Math.Max(Image.Width, Image.Height));
                Virtarwidth = Image.Width * scale;
                Virtarheight = Image.Height * scale;
            }
            if (Owner != null)
            {
                Owner.PhotoChanged();
            }
        }

        /// <summary>
        /// Puts this photo, with the size it was given, on the editor's page and shows it there.
        /// </summary>
        public void setImage(PhotoEditorCtrl ctrl)
        {
            Owner = ctrl;
            Location = new Point(Math.Max(0, Math.Min(Location.X, ctrl.PageSize.Width - (int)Virtarwidth)), Math.Max(0, Math.Min(Location.Y, ctrl.PageSize.Height - (int)Virtarheight)));
            ctrl.PhotoChanged();
        }

        /// <summary>
        /// Whether a point of the page lies on the turned box.
        /// </summary>
        public bool Contains(PointF point)
        {
            Rectangle bounds = Bounds;
            using (Matrix back = new Matrix())
            {
                back.RotateAt((float)-Angle, new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f));
                PointF[] points = { point };
                back.TransformPoints(points);
                return bounds.Contains(Point.Round(points[0]));
            }
        }

        /// <summary>
        /// Draws the photo turned about its centre; scale maps page units to the drawing's pixels.
        /// </summary>
        public void Draw(Graphics g, float scale)
        {
            if (Image == null)
            {
                return;
            }
            Rectangle bounds = Bounds;
            GraphicsState state = g.Save();
            g.ScaleTransform(scale, scale);
            g.TranslateTransform(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
            g.RotateTransform((float)Angle);
            RectangleF source = new RectangleF(0, 0, Image.Width, Image.Height);
            if (Fit && bounds.Width > 0 && bounds.Height > 0)
            {
                float cut = Math.Min(Image.Width / (float)bounds.Width, Image.Height / (float)bounds.Height);
                source = new RectangleF((Image.Width - bounds.Width * cut) / 2, (Image.Height - bounds.Height * cut) / 2, bounds.Width * cut, bounds.Height * cut);
            }
            g.DrawImage(Image, new RectangleF(-bounds.Width / 2f, -bounds.Height / 2f, bounds.Width, bounds.Height), source, GraphicsUnit.Pixel);
            g.Restore(state);
        }
    }
}
