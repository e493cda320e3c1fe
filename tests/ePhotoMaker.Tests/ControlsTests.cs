/*
 * Tests of the skinned controls: the window's splitters, the search box of the template sets,
 * ImageSelectButton, the item comparer, FormReDraw disposal and the HScrollbar page slider. Pixel
 * renders a control off-screen with DrawToBitmap and reads one pixel, and Filled makes a
 * one-colour bitmap to swap in as a skin image. Pump runs the message loop for a while, so a timer
 * can act while a mouse button is held. Fields and handlers are reached by name through Ui.Field
 * and Ui.Call, and each window is disposed by its using block.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using _fenmeVikDB.DBUtility;
using _fenmeVikDB.Model;
using _fenmeVikSkin;
using _lorlaLor;
using _pelroRo;
using _pelroRo.UserControls;
using _pelroRo.UserControls.BaseControls;
using Xunit;

namespace ePhotoMaker.Tests
{
    public class ControlsTests
    {
        private static Color Pixel(Control control, int x, int y)
        {
            // The bitmap has the control's size, so x and y must lie inside it or GetPixel throws;
            // the Color is a value and outlives the disposed bitmap.
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
                return bitmap.GetPixel(x, y);
            }
        }

        private static Bitmap Filled(Color color, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        private static void Pump(int milliseconds)
        {
            // Waits in 10 ms steps and handles pending messages before each sleep, so Pump(500)
            // makes 50 rounds and takes at least 500 ms plus the message handling.
            for (int waited = 0; waited < milliseconds; waited += 10)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void SplittersResizeThePanesAndPaintTheSkinColours()
        {
            Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    window.Show();
                    AdobeSplitte left = Ui.Field<AdobeSplitte>(window, "leftSplitter");
                    AdobeSplitte right = Ui.Field<AdobeSplitte>(window, "rightSplitter");
                    left.SplitPosition = 300;
                    right.SplitPosition = 200;
                    Assert.Equal(300, Ui.Field<Panel>(window, "leftPanel").Width);
                    Assert.Equal(200, Ui.Field<Panel>(window, "rightPanel").Width);
                    // The splitter's edge must be painted between the darkened skin colour and the
                    // skin colour itself, compared on the red channel only.
                    Assert.InRange(Pixel(left, 0, 10).R, ControlPaint.Dark(EnumStyle.LeftSplitterColor).R, EnumStyle.LeftSplitterColor.R);
                    Assert.InRange(Pixel(right, 0, 10).R, ControlPaint.Dark(EnumStyle.RightSplitterColor).R, EnumStyle.RightSplitterColor.R);
                }
            });
        }

        [Fact]
        public void SearchBoxOfTheTemplateSetsTakesTheFocusOnAClickShowsTheKeyAndSearchesOnEnter()
        {
            // The data path changes before the set row is inserted, so the row goes to this test's
            // own database.
            Default.ApplicationDataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            DbHelperOleDb.Insert("TBLTEMPLATE_SET", new TBLTEMPLATE_SET { name = "Graduation", name_en = "Graduation", category = "校园", thumb_filename = "g.png", thumb_filepath = "thumbs" });
            Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    window.Show();
                    ImgTextBox box = Ui.Field<ImgTextBox>(window, "templateSetsKey");
                    ListView sets = Ui.Field<ListView>(window, "templateSetsList");
                    // A key that matches no set leaves the list empty.
                    box.Text = "none";
                    Ui.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                    Assert.Empty(sets.Items);
                    // Grad is only part of the stored name, so the search matches on part of a
                    // name.
                    box.Text = "Grad";
                    Ui.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                    Assert.Equal("Graduation", sets.Items.Cast<ListViewItem>().Single().Text);
                    box.Refresh();
                    // The box draws through a picture box laid over itself, and that picture box's
                    // background image is what was painted.
                    PictureBox overlay = box.Controls.OfType<PictureBox>().Single();
                    Bitmap shown = (Bitmap)overlay.BackgroundImage;
                    // Scans the first 30 columns, column by column, for any pixel darker than 0.3
                    // brightness, which shows the text was drawn; i / height is the column and i %
                    // height the row.
                    Assert.Contains(Enumerable.Range(0, 30 * shown.Height), i => shown.GetPixel(i / shown.Height, i % shown.Height).GetBrightness() < 0.3);
                    // The next paint's image takes its place, and the one before is released.
                    box.Refresh();
                    Assert.NotSame(shown, overlay.BackgroundImage);
                    // In System.Drawing a disposed Bitmap throws ArgumentException on Width, which
                    // is how the release of the earlier image shows.
                    Assert.Throws<ArgumentException>(() => shown.Width);
                    // A press on the overlay must hand the focus to the box beneath it.
                    Ui.Call(overlay, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, overlay.Width / 2, 5, 0));
                    Assert.True(box.Focused);
                }
            });
        }

        [Fact]
        public void ImageSelectButtonKeepsItsImagesAndTogglesOnClick()
        {
            Ui.Run(() =>
            {
                // Two distinct bitmaps, so Assert.Same can tell the back image from the front
                // image.
                Bitmap back = new Bitmap(4, 4), font = new Bitmap(4, 4);
                ImageSelectButton button = new ImageSelectButton(back, font, "相册");
                int clicks = 0;
                button.Click += (s, e) => clicks++;
                // Each OnClick flips IsChecked and still raises Click, so two calls give checked,
                // then unchecked, and a count of 2.
                Ui.Call(button, "OnClick", EventArgs.Empty);
                Assert.True(button.IsChecked);
                Ui.Call(button, "OnClick", EventArgs.Empty);
                Assert.False(button.IsChecked);
                Assert.Equal(2, clicks);
                Assert.Same(back, button.BackImage);
                Assert.Same(font, button.FontImage);
                Assert.Equal("相册", button.Text);
            });
        }

        [Fact]
        public void ItemComparerSortsByTheColumnTagAndReversesColumnOne()
        {
            // The comparer is found by name in the assembly that holds HScrollbar; GetType gives
            // null for an unknown name, and CreateInstance would then throw.
            Type comparerType = typeof(HScrollbar).Assembly.GetType("Sorting.ItemComparer");
            ListViewItem a = new ListViewItem(new[] { "a", "x" }), b = new ListViewItem(new[] { "b", "y" });
            // Each subitem's Tag is set to its text, since the comparer sorts on the tags.
            foreach (ListViewItem item in new[] { a, b })
                foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
                    sub.Tag = sub.Text;
            IComparer byName = (IComparer)Activator.CreateInstance(comparerType, 0);
            IComparer bySecond = (IComparer)Activator.CreateInstance(comparerType, 1);
            // In column 0, a sorts before b; column 1 compares x with y reversed, so a sorts after
            // b, and an item compared with itself gives 0.
            Assert.True(byName.Compare(a, b) < 0);
            Assert.True(bySecond.Compare(a, b) > 0);
            Assert.Equal(0, bySecond.Compare(a, a));
        }

        [Fact]
        public void FormReDrawReleasesItsComponents()
        {
            Ui.Run(() =>
            {
                FormReDraw form = new FormReDraw();
                Container components = new Container();
                bool released = false;
                components.Add(new Component());
                components.Components[0].Disposed += (s, e) => released = true;
                // The form's components field is replaced by reflection with a container holding a
                // watched component, so disposing the form must dispose that component.
                typeof(FormReDraw).GetField("components", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, components);
                form.Dispose();
                Assert.True(released);
            });
        }

        [Fact]
        public void SliderUnderThePagesMovesBetweenThemByClickWheelHoldAndDrag()
        {
            // Four blank 40 × 30 PNGs in a new data folder give four pages for the slider to move
            // between.
            Default.ApplicationDataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Default.ApplicationDataPath);
            string[] photos = Enumerable.Range(0, 4).Select(i => Path.Combine(Default.ApplicationDataPath, i + ".png")).ToArray();
            foreach (string photo in photos)
                new Bitmap(40, 30).Save(photo, ImageFormat.Png);
            Ui.Run(() =>
            {
                // Mono starts a timer only on a thread that already has a message queue.
                Application.DoEvents();
                using (MainWindow window = new MainWindow())
                {
                    window.Show();
                    window.AddPhotos(photos);
                    window.SelectPage(0);
                    HScrollbar slider = Ui.Field<HScrollbar>(window, "pageSlider");
                    // LargeChange is one page's step of Value; for a slider 359 pixels wide the
                    // track below is 300 and atPage1 is 24 + 100 = 124, 24 being where the track
                    // starts.
                    int step = slider.LargeChange;
                    // The 11-pixel thumb travels the track, 48 pixels shorter than the slider, in
                    // proportion to the value: at page 1 it is a third of the way along.
                    int track = slider.Width - 59, atPage1 = 24 + track / 3;
                    // Pressing right of the thumb moves one page at once, and holding for 500 ms
                    // lets the repeat carry on to page 3, the last of the four.
                    Ui.Call(slider, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, slider.Width - 30, 8, 0));
                    Assert.Equal("1", window.CurrentPage.PageName);
                    Pump(500);
                    Ui.Call(slider, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, slider.Width - 30, 8, 0));
                    Assert.Equal("3", window.CurrentPage.PageName);
                    // The thumb, now at the end, spans Width − 35 to Width − 25, so Width − 30
                    // lies on it; with no skin images it is drawn in ControlPaint.Dark of
                    // ControlDark.
                    Assert.Equal(ControlPaint.Dark(SystemColors.ControlDark).ToArgb(), Pixel(slider, slider.Width - 30, 2).ToArgb());
                    Ui.Call(slider, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, slider.Width - 30, 8, 0));
                    // The press at Width − 30 is 5 pixels into the thumb, so moving to 29 + (track
                    // + 2) / 3 puts the thumb's left edge near atPage1, and the slider snaps to
                    // page 1 with Value equal to one step.
                    Ui.Call(slider, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 29 + (track + 2) / 3, 8, 0));
                    Assert.Equal("1", window.CurrentPage.PageName);
                    Assert.Equal(step, slider.Value);
                    // Once the mouse has left, moving with no button held must not change the
                    // page.
                    Ui.Call(slider, "OnMouseLeave", EventArgs.Empty);
                    Ui.Call(slider, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 24 + 3 * step, 8, 0));
                    Assert.Equal("1", window.CurrentPage.PageName);
                    // One wheel notch of −120 moves one page on, from 1 to 2.
                    Ui.Call(slider, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 24 + step + 5, 8, -120));
                    Assert.Equal("2", window.CurrentPage.PageName);
                    // A usual click, held 150 ms, moves one page.
                    Ui.Call(slider, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 8, 0));
                    Pump(150);
                    Ui.Call(slider, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 8, 0));
                    Assert.Equal("1", window.CurrentPage.PageName);
                    // The thumb is back at page 1, so 5 pixels into it shows the dark thumb
                    // colour, while row 8 at 24 + 2 × step shows the plain track in ControlDark.
                    Assert.Equal(ControlPaint.Dark(SystemColors.ControlDark).ToArgb(), Pixel(slider, atPage1 + 5, 2).ToArgb());
                    Assert.Equal(SystemColors.ControlDark.ToArgb(), Pixel(slider, 24 + 2 * step, 8).ToArgb());
                    // Setting the skin images repaints with them: the red thumb middle and the
                    // blue track span replace the default colours at the same two points.
                    slider.TrackSpanImage = Filled(Color.Blue, 8, 5);
                    slider.ThumbMiddleImage = Filled(Color.Red, 11, 17);
                    Assert.Equal(Color.Red.ToArgb(), Pixel(slider, atPage1 + 5, 2).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), Pixel(slider, 24 + 2 * step, 8).ToArgb());
                }
            });
        }

        [Fact]
        public void SliderClampsWhenMinimumMaximumAndValueCross()
        {
            Ui.Run(() =>
            {
                // Raising Minimum to 80 above Maximum 50 clamps it down to 50, pulls Value down to
                // 50 and drops LargeChange to 0, as the range is then zero wide.
                HScrollbar slider = new HScrollbar();
                slider.Maximum = 50;
                slider.LargeChange = 40;
                slider.Value = 45;
                slider.Minimum = 80;
                Assert.Equal(50, slider.Minimum);
                Assert.Equal(50, slider.Value);
                Assert.Equal(0, slider.LargeChange);
                // A Maximum below the Minimum is raised back to the Minimum, 50.
                slider.Maximum = 20;
                Assert.Equal(50, slider.Maximum);
                slider.Maximum = 100;
                // With the range 50 to 100, values outside it are clamped to the nearer end: 200
                // gives 100, and 10 or −1 give 50.
                slider.Value = 200;
                Assert.Equal(100, slider.Value);
                slider.Value = 10;
                Assert.Equal(50, slider.Value);
                slider.Value = -1;
                Assert.Equal(50, slider.Value);
            });
        }
    }
}
