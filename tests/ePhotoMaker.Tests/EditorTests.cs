/*
 * Tests of the photo editor control, of the rectangle tracker that hits, resizes and turns a
 * region, and of the two test windows opened from the fifth menu. MakePhoto writes a one-colour 40
 * × 30 PNG to a unique temporary file, and Template wraps image attributes in an 800 × 600
 * template node. Mouse calls a canvas mouse handler by name, and Drag turns a box's page position
 * into canvas pixels by the editor's scale before pressing, moving and releasing.
 * ApplyTemplateTests and ExportTests reuse MakePhoto and Drag.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using _lorlaLor.Project;
using Xunit;

namespace ePhotoMaker.Tests
{
    public class EditorTests
    {
        internal static string MakePhoto(Color color)
        {
            // A new GUID for each call keeps photos of different tests apart; the files stay in
            // the temporary folder.
            string file = Path.Combine(Path.GetTempPath(), "ephoto-" + Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap bmp = new Bitmap(40, 30))
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(color);
                bmp.Save(file, ImageFormat.Png);
            }
            return file;
        }

        internal static XmlNode Template(params string[] images)
        {
            XmlDocument doc = new XmlDocument();
            // Each argument is the attribute text of one image element, e.g. imgsize="200,200"
            // imgpos="100,100", and all of them share a single page.
            doc.LoadXml("<element><template size=\"800,600\"><page>" + string.Join("", images.Select(i => "<image " + i + "/>")) + "</page></template></element>");
            // The root element is returned rather than the document, as setObject takes it.
            return doc.DocumentElement;
        }

        static void Mouse(Control c, string what, MouseButtons button, int x, int y)
        {
            // The text appended to OnMouse, such as Down, Move or Up, picks the handler; the click
            // count is always 1 and the wheel delta 0.
            Ui.Call(c, "OnMouse" + what, new MouseEventArgs(button, 1, x, y, 0));
        }

        static Form OpenFromToolsMenu(MainWindow main, int item)
        {
            // Menu item 4's entry is clicked, and the window it opens is taken as the last form
            // the main window owns.
            ToolStripMenuItem tools = (ToolStripMenuItem)main.MainMenuStrip.Items[4];
            tools.DropDownItems[item].PerformClick();
            return main.OwnedForms.Last();
        }

        [Fact]
        public void EditorLaysOutPhotosFromTheTemplateAndMovesThemWithTheMouse()
        {
            Ui.Run(() =>
            {
                PhotoEditorCtrl editor = new PhotoEditorCtrl { Size = new Size(400, 300) };
                int changes = 0;
                editor.OperatingOver += (s, e) => changes++;
                ((PhotoObject)editor.InsertObject(null, -1)).setImageFileName(MakePhoto(Color.Red), true);
                ((PhotoObject)editor.InsertObject(null, 0)).setImageFileName(MakePhoto(Color.Blue), true);
                // Red was inserted at the end (−1) and blue at index 0, so blue comes first and
                // takes the first place.
                editor.setObject(PaperType.Both_Page, new[] { Template("imgsize=\"200,200\" imgpos=\"100,100\"", "imgsize=\"200,100\" imgpos=\"500,300\"") });
                var boxes = editor.PageObject.objectsEX_list.Cast<PhotoObject>().ToArray();
                Assert.Equal(new Rectangle(100, 100, 200, 200), boxes[0].Bounds);
                Assert.Equal(new Rectangle(500, 300, 200, 100), boxes[1].Bounds);
                // Both pixels fit the 800 × 600 page drawn at half size in the 400 × 300 editor:
                // blue's place becomes 50–150 square, centred on (100, 100), and red's (500, 300)
                // 200 × 100 becomes 250–350 by 150–200, centred on (300, 175).
                Assert.Equal(Color.Blue.ToArgb(), editor.m_BmpShow.GetPixel(100, 100).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), editor.m_BmpShow.GetPixel(300, 175).ToArgb());
                Assert.True(changes >= 5);

                Control canvas = editor.Controls[0];
                // The press at canvas (100, 100) hits blue; moving 30 × 10 canvas pixels moves it
                // 60 × 20 page units, from (100, 100) to (160, 120), at half scale.
                Mouse(canvas, "Down", MouseButtons.Left, 100, 100);
                Assert.True(editor.isSelected);
                Mouse(canvas, "Move", MouseButtons.Left, 130, 110);
                Mouse(canvas, "Up", MouseButtons.Left, 130, 110);
                Assert.Equal(new Rectangle(160, 120, 200, 200), boxes[0].Bounds);
                // Deleting the selected box clears the selection and leaves red as the only
                // object.
                editor.delObject(0);
                Assert.Single(editor.PageObject.objectsEX_list);
                Assert.False(editor.isSelected);
            });
        }

        /// <summary>
        /// Drags the photo's middle by (dx, dy) pixels of the editor's canvas.
        /// </summary>
        internal static void Drag(PhotoEditorCtrl editor, PhotoObject box, int dx, int dy)
        {
            // scale converts page units to canvas pixels.
            float scale = Ui.Field<float>(editor, "scale");
            // The press point is the box's middle in canvas pixels, truncated by the int casts,
            // e.g. a 300-wide box at x 50 with scale 0.5 gives (50 + 150) × 0.5 = 100.
            int x = (int)((box.Location.X + box.Virtarwidth / 2) * scale), y = (int)((box.Location.Y + box.Virtarheight / 2) * scale);
            Mouse(editor.Controls[0], "Down", MouseButtons.Left, x, y);
            Mouse(editor.Controls[0], "Move", MouseButtons.Left, x + dx, y + dy);
            Mouse(editor.Controls[0], "Up", MouseButtons.Left, x + dx, y + dy);
        }

        [Fact]
        public void ADragOutAndBackLeavesThePhotoOfThePageAsItWas()
        {
            Ui.Run(() =>
            {
                MainWindow main = ApplyTemplateTests.WindowWithAPhoto();
                PhotoEditorCtrl editor = Ui.Field<PhotoPage>(main, "editorPage").PhotoEC_Control;
                PhotoObject box = (PhotoObject)Assert.Single(editor.PageObject.objectsEX_list);
                Rectangle placed = box.Bounds;
                // A 5-pixel canvas move equals 5 / scale page units, rounded, e.g. 10 at scale
                // 0.5.
                int step = (int)Math.Round(5 / Ui.Field<float>(editor, "scale"));
                Drag(editor, box, 5, 5);
                Assert.Equal(new Rectangle(placed.X + step, placed.Y + step, placed.Width, placed.Height), box.Bounds);
                // Dragging back by the same pixels must restore the exact bounds, so rounding
                // leaves no drift.
                Drag(editor, box, -5, -5);
                Assert.Equal(placed, box.Bounds);
                main.Dispose();
            });
        }

        [Fact]
        public void TrackerHitsBodyCornersAndTheTurnPin()
        {
            CRectTracker tracker = new CRectTracker();
            tracker.Create();
            // The region starts at (100, 100) and is 200 wide and 100 high, so its centre is (200,
            // 150) and its bottom-right (300, 200).
            tracker.InitFirstRegion(100, 100, 200, 100, new Size(40, 30));
            Canvas canvas = new Canvas();
            // pin presses at (x, y) and returns the part the press hit.
            Func<int, int, int> pin = (x, y) => { tracker.StartPoint(canvas, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); return tracker.ActivationPinPosition2; };
            // The body gives 1, near the top-left corner 2, near the bottom-right 3, the turn pin
            // 24 pixels above the top edge's middle 4, and a point outside −1.
            Assert.Equal(1, pin(200, 150));
            Assert.Equal(2, pin(102, 98));
            Assert.Equal(3, pin(298, 203));
            Assert.Equal(4, pin(200, 100 - 24));
            Assert.Equal(-1, pin(50, 50));
        }

        [Fact]
        public void TrackerResizeKeepsTheOppositeCornerAndTurnsByTheMouse()
        {
            CRectTracker tracker = new CRectTracker();
            tracker.Create();
            tracker.InitFirstRegion(100, 100, 200, 100, Size.Empty);
            Canvas canvas = new Canvas();
            // Dragging the bottom-right corner to (360, 240) moves only Point3, and Point1 stays
            // at the opposite corner.
            tracker.StartPoint(canvas, new MouseEventArgs(MouseButtons.Left, 1, 300, 200, 0));
            tracker.TrackRubberBand(canvas, new MouseEventArgs(MouseButtons.Left, 1, 360, 240, 0));
            Assert.Equal(new Point(100, 100), tracker.Point1);
            Assert.Equal(new Point(360, 240), tracker.Point3);
            // Then dragging the top-left corner to (0, 50) moves Point1 while Point3 stays.
            tracker.StartPoint(canvas, new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
            tracker.TrackRubberBand(canvas, new MouseEventArgs(MouseButtons.Left, 1, 0, 50, 0));
            Assert.Equal(new Point(0, 50), tracker.Point1);
            Assert.Equal(new Point(360, 240), tracker.Point3);

            // Turning: the pin stands above the centre; dragging it level to the right turns 90°.
            tracker.InitFirstRegion(100, 100, 200, 100, Size.Empty);
            // (200, 76) is the pin: the middle of the top edge, 24 pixels up.
            tracker.StartPoint(canvas, new MouseEventArgs(MouseButtons.Left, 1, 200, 76, 0));
            // The mouse at (400, 150) is level with the centre (200, 150), so the angle is 90°;
            // the 200 × 100 box turned about its centre has corners (250, 50) and (150, 250).
            tracker.TrackRubberBand(canvas, new MouseEventArgs(MouseButtons.Left, 1, 400, 150, 0));
            Assert.Equal(90, tracker.Angle, 3);
            Assert.Equal(new Point(250, 50), tracker.Point1);
            Assert.Equal(new Point(150, 250), tracker.Point3);
            // A resize while turned still keeps the corner across from the pin.
            tracker.StartPoint(canvas, new MouseEventArgs(MouseButtons.Left, 1, 150, 250, 0));
            tracker.TrackRubberBand(canvas, new MouseEventArgs(MouseButtons.Left, 1, 120, 300, 0));
            // A pixel either way allows for rounding of the turned coordinates.
            Assert.InRange(tracker.Point1.X, 249, 251);
            Assert.InRange(tracker.Point1.Y, 49, 51);
        }

        [Fact]
        public void PreviewWindowShowsTheEditorAndSavesIt()
        {
            // The data folder is set before the window exists, and preview.jpg is looked for there
            // once Ui.Run returns.
            string data = Path.Combine(Path.GetTempPath(), "ephoto-" + Guid.NewGuid().ToString("N"));
            _lorlaLor.Default.ApplicationDataPath = data;
            Ui.Run(() =>
            {
                MainWindow main = new MainWindow();
                Form form = OpenFromToolsMenu(main, 0);
                Assert.IsType<FormTest>(form);
                PhotoEditorCtrl editor = form.Controls.OfType<PhotoEditorCtrl>().Single();
                ((PhotoObject)editor.InsertObject(null, -1)).setImageFileName(MakePhoto(Color.Green), true);
                // The form's picture box must show the editor's own show bitmap, the same object.
                Assert.Same(editor.m_BmpShow, form.Controls.OfType<PictureBox>().Single().Image);
                // A key goes on to the window's controls: Tab takes the focus from the editor on.
                Assert.True(editor.Focus());
                // 0x100 is the Windows key-down message, with Tab as the key code.
                Message tab = Message.Create(editor.Handle, 0x100, (IntPtr)Keys.Tab, IntPtr.Zero);
                editor.PreProcessMessage(ref tab);
                Assert.False(editor.Focused);
                // The form's only button saves the preview that the check after Ui.Run looks for.
                form.Controls.OfType<Button>().Single().PerformClick();
                form.Close();
                main.Dispose();
            });
            Assert.True(File.Exists(Path.Combine(data, "preview.jpg")));
        }

        [Fact]
        public void TestWindowBringsAnImageIntoTheEditor()
        {
            Ui.Run(() =>
            {
                MainWindow main = new MainWindow();
                FormTest2 form = Assert.IsType<FormTest2>(OpenFromToolsMenu(main, 1));
                form.OpenImage(MakePhoto(Color.Red));
                PhotoEditorCtrl editor = form.Controls.OfType<PhotoEditorCtrl>().Single();
                Assert.Single(editor.PageObject.objectsEX_list);
                Assert.Equal("FormTest2 (1)", form.Text);
                form.Close();
                main.Dispose();
            });
        }
    }
}
