/*
 * The page editor: shows one page's photo objects, lays them out from template XML and renders the
 * page into m_BmpShow. The mouse selects, moves, resizes and turns the selected photo through a
 * CRectTracker on the canvas; after each change the editor raises OperatingOver.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using _lorlaLor.Builder;
using _lorlaLor.Project;

namespace ePhotoMaker
{
    public class PhotoEditorCtrl : UserControl
    {
        public Bitmap m_BmpShow;
        public bool isSelected;
        private PageObject pageObject = new PageObject();
        private Canvas canvas = new Canvas();
        private CRectTracker tracker = new CRectTracker();

        /// <summary>
        /// The template's places for photos, in page units; those no photo fills are drawn empty.
        /// </summary>
        private List<Rectangle> slots = new List<Rectangle>();
        private int selectedIndex = -1;
        private float scale = 1;
        private bool dragged;
        private Point downPoint;

        /// <summary>
        /// 照片有变化（加入、删除、排版、移动、缩放、旋转）
        /// </summary>
        public event EventHandler<PhotoChangedEventArgs> OperatingOver;

        public PhotoEditorCtrl()
        {
            PageSize = new Size(800, 600);
            canvas.Dock = DockStyle.Fill;
            canvas.BackColor = Color.Gray;
            canvas.MouseDown += new MouseEventHandler(canvas_MouseDown);
            canvas.MouseMove += new MouseEventHandler(canvas_MouseMove);
            canvas.MouseUp += new MouseEventHandler(canvas_MouseUp);
            canvas.Paint += new PaintEventHandler(canvas_Paint);
            canvas.Resize += new EventHandler(canvas_Resize);
            Controls.Add(canvas);
            tracker.Create();
            ShowPage();
        }

        public PageObject PageObject
        {
            get { return pageObject; }
        }

        public int TemplateIndex { get; set; }

        /// <summary>
        /// The page's size in its own units, the template's.
        /// </summary>
        public Size PageSize { get; private set; }

        public object InsertObject(PhotoObject obj, int index)
        {
            PhotoObject box = obj ?? new ExPhotoObject();
            List<object> list = pageObject.objectsEX_list;
            if (index < 0 || index > list.Count)
            {
                index = list.Count;
            }
            list.Insert(index, box);
            box.Owner = this;
            selectObject(index);
            PhotoChanged();
            return box;
        }

        public void delObject(int index)
        {
            pageObject.objectsEX_list.RemoveAt(index);
            if (index == selectedIndex)
            {
                selectObject(-1);
            }
            PhotoChanged();
        }

        public void selectObject(int index)
        {
            selectedIndex = index >= 0 && index < pageObject.objectsEX_list.Count ? index : -1;
            isSelected = selectedIndex >= 0;
            if (isSelected)
            {
                PhotoObject box = (PhotoObject)pageObject.objectsEX_list[selectedIndex];
                ElementItem item = new ElementItem();
                item.Bounds = box.Bounds;
                item.Angle = box.Angle;
                tracker.Scale = scale;
                tracker.InitFirstRegionExist(box.Image == null ? Size.Empty : box.Image.Size, item);
            }
            else
            {
                tracker.Destroy();
            }
            canvas.Invalidate();
        }

        public void ClearSelectArea()
        {
            tracker.Destroy();
            canvas.Invalidate();
        }

        /// <summary>
        /// Lays the page's photos, in order, into the places of the template: every
        /// template/page/image of the nodes, with imgpos "x,y" and imgsize "w,h" (a missing imgpos
        /// puts the places side by side). The template's size "w,h" is the page's. A left page
        /// takes the first page of the template, a right page its last, the others all of them.
        /// </summary>
        public void setObject(PaperType paperType, XmlNode[] nodes)
        {
            slots.Clear();
            foreach (XmlNode node in nodes)
            {
                XmlElement template = node.SelectSingleNode("template") as XmlElement;
                if (template != null && template.HasAttribute("size"))
                {
                    PageSize = ThumbnailHelper.Chkformat(template.GetAttribute("size"));
                }
                XmlNodeList pages = node.SelectNodes("template/page");
                for (int p = 0; p < pages.Count; p++)
                {
                    if ((paperType == PaperType.Left_Page && p != 0) || (paperType == PaperType.Right_Page && p != pages.Count - 1))
                    {
                        continue;
                    }
                    XmlNodeList images = pages[p].SelectNodes("image");
                    for (int i = 0; i < images.Count; i++)
                    {
                        XmlElement image = (XmlElement)images[i];
                        Size size = ThumbnailHelper.Chkformat(image.GetAttribute("imgsize"));
                        Size pos = image.HasAttribute("imgpos") ? ThumbnailHelper.Chkformat(image.GetAttribute("imgpos")) : new Size(PageSize.Width * i / images.Count, (PageSize.Height - size.Height) / 2);
                        slots.Add(new Rectangle(new Point(pos), size));
                    }
                }
            }
            List<object> list = pageObject.objectsEX_list;
            for (int i = 0; i < list.Count && i < slots.Count; i++)
            {
                PhotoObject box = (PhotoObject)list[i];
                box.I_Sequence = i;
                box.Location = slots[i].Location;
                box.Virtarwidth = slots[i].Width;
                box.Virtarheight = slots[i].Height;
                box.Angle = 0;
            }
            PhotoChanged();
        }

        /// <summary>
        /// Renders the page again and tells the listeners that its photos changed.
        /// </summary>
        internal void PhotoChanged()
        {
            ShowPage();
            ShowSelection();
            if (OperatingOver != null)
            {
                OperatingOver(this, new PhotoChangedEventArgs());
            }
        }

        private void ShowPage()
        {
            scale = Math.Min(canvas.Width / (float)PageSize.Width, canvas.Height / (float)PageSize.Height);
            if (scale <= 0)
            {
                scale = 1;
            }
            Bitmap bmp = new Bitmap(Math.Max(1, (int)(PageSize.Width * scale)), Math.Max(1, (int)(PageSize.Height * scale)));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                for (int i = pageObject.objectsEX_list.Count; i < slots.Count; i++)
                {
                    Rectangle r = slots[i];
                    g.FillRectangle(Brushes.Gainsboro, r.X * scale, r.Y * scale, r.Width * scale, r.Height * scale);
                }
                foreach (PhotoObject box in pageObject.objectsEX_list)
                {
                    box.Draw(g, scale);
                }
            }
            Bitmap old = m_BmpShow;
            m_BmpShow = bmp;
            canvas.Image = bmp;
            if (old != null)
            {
                old.Dispose();
            }
        }

        private int HitObject(Point point)
        {
            for (int i = pageObject.objectsEX_list.Count - 1; i >= 0; i--)
            {
                if (((PhotoObject)pageObject.objectsEX_list[i]).Contains(new PointF(point.X / scale, point.Y / scale)))
                {
                    return i;
                }
            }
            return -1;
        }

        private void canvas_MouseDown(object sender, MouseEventArgs e)
        {
            dragged = false;
            downPoint = e.Location;
            ShowSelection();
            tracker.StartPoint(canvas, e);
            if (!isSelected || tracker.ActivationPinPosition2 == CRectTracker.tkMousePin)
            {
                selectObject(HitObject(e.Location));
                tracker.StartPoint(canvas, e);
            }
        }

        private void canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (isSelected)
            {
                tracker.TrackRubberBand(canvas, e);
                dragged |= e.Button == MouseButtons.Left && tracker.ActivationPinPosition2 != CRectTracker.tkMousePin;
            }
        }

        /// <summary>
        /// Takes the tracker's box back into the selected photo, in page units, after a resize or
        /// turn; a move only moves the photo.
        /// </summary>
        private void canvas_MouseUp(object sender, MouseEventArgs e)
        {
            tracker.EndPoint(canvas, e);
            if (!dragged)
            {
                return;
            }
            dragged = false;
            PhotoObject box = (PhotoObject)pageObject.objectsEX_list[selectedIndex];
            if (tracker.ActivationPinPosition2 == CRectTracker.tkBodyPin)
            {
                // The body was dragged: the photo keeps its size and moves by the mouse's
                // move in page units, not by the tracker's whole-pixel box.
                box.Location = new Point(box.Location.X + (int)Math.Round((e.X - downPoint.X) / scale), box.Location.Y + (int)Math.Round((e.Y - downPoint.Y) / scale));
                PhotoChanged();
                return;
            }
            box.Virtarwidth = tracker.CalDistant(tracker.Point1, tracker.Point2) / scale;
            box.Virtarheight = tracker.CalDistant(tracker.Point2, tracker.Point3) / scale;
            box.Location = new Point((int)Math.Round(tracker.OriginPoint.X / scale - box.Virtarwidth / 2), (int)Math.Round(tracker.OriginPoint.Y / scale - box.Virtarheight / 2));
            box.Angle = tracker.Angle;
            PhotoChanged();
        }

        private void canvas_Paint(object sender, PaintEventArgs e)
        {
            if (isSelected)
            {
                tracker.DrawRubberBand(canvas, e);
            }
        }

        private void canvas_Resize(object sender, EventArgs e)
        {
            ShowPage();
            ShowSelection();
        }

        /// <summary>
        /// Sets the tracker on the selected photo again, as the page is now drawn.
        /// </summary>
        private void ShowSelection()
        {
            if (isSelected)
            {
                selectObject(selectedIndex);
            }
        }
    }
}
