/*
 * Tests that apply a stored template through the main window. StoreTemplate writes a template's
 * XML and a preview image into the template directory and adds a set row and a template row to the
 * database. ApplyTemplate shows that set in the window and double-clicks its first entry, and
 * WindowWithAPhoto gives a shown window with one photo selected. The facts check where the
 * selected photos land, that a broken template changes nothing, and that undo and redo step
 * through the layout. They also check how TemplatePhotoBuilder spreads photos over pages, with all
 * window work run inside Ui.Run.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _fenmeVikDB.DAL;
using _fenmeVikDB.DBUtility;
using _lorlaLor;
using _lorlaLor.Builder;
using _lorlaLor.Project;
using Xunit;

namespace ePhotoMaker.Tests
{
    public class ApplyTemplateTests
    {
        /// <summary>
        /// An 800 × 600 template whose one page has four 300 × 200 places in a 2 × 2 grid, at x 50
        /// or 450 and y 50 or 350; the second place, at (450, 50), is the one the facts check.
        /// </summary>
        const string FourPlaces = "<element><template size=\"800,600\"><page><image imgsize=\"300,200\" imgpos=\"50,50\"/><image imgsize=\"300,200\" imgpos=\"450,50\"/><image imgsize=\"300,200\" imgpos=\"50,350\"/><image imgsize=\"300,200\" imgpos=\"450,350\"/></page></template></element>";

        public ApplyTemplateTests()
        {
            // xUnit makes a new instance for each test, so each test points the application data
            // at its own temporary folder; format N gives 32 hex digits with no dashes.
            Default.ApplicationDataPath = Path.Combine(Path.GetTempPath(), "apply-" + Guid.NewGuid().ToString("N"));
        }

        static string[] Files(PhotoPage page)
        {
            // The file names of the page's photo boxes, in list order; Cast throws if any object
            // on the page is not a PhotoObject.
            return page.PhotoEC_Control.PageObject.objectsEX_list.Cast<PhotoObject>().Select(b => b.FileName).ToArray();
        }

        /// <summary>
        /// A set with one template of this XML, in the database of the data folder; returns the
        /// set's id.
        /// </summary>
        internal static string StoreTemplate(string xml)
        {
            // The XML and its preview go under the template directory as t.xml and t.png, and a
            // blank 8 × 6 bitmap serves as the preview image.
            Directory.CreateDirectory(TemplatePathAgent.TemplateDirectory);
            File.WriteAllText(TemplatePathAgent.GetImageStr("t.xml"), xml);
            new Bitmap(8, 6).Save(TemplatePathAgent.GetImageStr("t.png"));
            _fenmeVikDB.Model.TBLTEMPLATE_SET set = new _fenmeVikDB.Model.TBLTEMPLATE_SET();
            // The template row and the returned id both read I_Template_Set_ID from set after Add,
            // so Add has to leave the new id on the object.
            new TBLTEMPLATE_SET_BLL().Add(set);
            DbHelperOleDb.Insert("TBLTEMPLATE", new TemplateData { I_Template_Set_ID = set.I_Template_Set_ID, I_Template_Image = "t.png", I_Template_File_Name = "t.xml" });
            return set.I_Template_Set_ID.ToString();
        }

        /// <summary>
        /// Shows the set's templates and double-clicks the first, as the user applies it.
        /// </summary>
        internal static void ApplyTemplate(MainWindow window, string setId)
        {
            // The list must be filled before an item can be selected, and a set stored by
            // StoreTemplate holds one template, so Items[0] is that template.
            Ui.Call(window, "ShowTemplates", setId);
            ListView templates = Ui.Field<ListView>(window, "templatesList");
            templates.Items[0].Selected = true;
            // The handler is called directly with no mouse event, so it sees the selection made on
            // the line before.
            Ui.Call(templates, "OnDoubleClick", EventArgs.Empty);
        }

        /// <summary>
        /// The main window, shown, with one photo added and selected.
        /// </summary>
        internal static MainWindow WindowWithAPhoto()
        {
            MainWindow window = new MainWindow();
            window.Show();
            window.AddPhotos(new[] { EditorTests.MakePhoto(Color.Red) });
            // The selection in photosList decides which photos a template takes, as the first fact
            // shows with two of three photos selected.
            Ui.Field<ListView>(window, "photosList").Items[0].Selected = true;
            return window;
        }

        [Fact]
        public void DoubleClickingATemplateLaysTheSelectedPhotosIntoTheEditorPage()
        {
            string setId = StoreTemplate(FourPlaces);
            Ui.Run(() =>
            {
                MainWindow window = new MainWindow();
                window.Show();
                window.AddPhotos(new[] { EditorTests.MakePhoto(Color.Red), EditorTests.MakePhoto(Color.Blue), EditorTests.MakePhoto(Color.Green) });
                ListView photos = Ui.Field<ListView>(window, "photosList");
                photos.Items[0].Selected = true;
                // Red and green are selected and blue is skipped, so the page must end with
                // exactly red then green.
                photos.Items[2].Selected = true;
                ApplyTemplate(window, setId);

                TemplateData template = (TemplateData)Ui.Field<ListView>(window, "templatesList").Items[0].Tag;
                // The page records the applied template by its id, as a string.
                Assert.Equal(template.I_Template_ID.ToString(), Ui.Field<FlyProject>(window, "project").MyPager.GetPage(0).TemplateObjectIdForTempSetDetail);
                PhotoEditorCtrl editor = Ui.Field<PhotoPage>(window, "editorPage").PhotoEC_Control;
                // After applying, the editor must be the control shown in the centre panel.
                Assert.Same(editor, Ui.Field<Panel>(window, "centerPanel").Controls[0]);
                PhotoObject[] boxes = editor.PageObject.objectsEX_list.Cast<PhotoObject>().ToArray();
                // The top-left pixel of each box's image tells which photo the box holds.
                Assert.Equal(new[] { Color.Red.ToArgb(), Color.Green.ToArgb() }, boxes.Select(b => ((Bitmap)b.Image).GetPixel(0, 0).ToArgb()));
                // The second box takes the template's second place at its exact coordinates, so
                // the layout's page units pass through unscaled.
                Assert.Equal(new Rectangle(450, 50, 300, 200), boxes[1].Bounds);
                window.Dispose();
            });
        }

        [Fact]
        public void ATemplateThatIsNotWellFormedLeavesThePageAsItWas()
        {
            // The XML stops after <page>, so it cannot load, and the one photo already on the page
            // must stay.
            string setId = StoreTemplate("<element><template size=\"800,600\"><page>");
            Ui.Run(() =>
            {
                MainWindow window = WindowWithAPhoto();
                PhotoEditorCtrl editor = Ui.Field<PhotoPage>(window, "editorPage").PhotoEC_Control;
                // Assert.Single also captures the one object present before applying, for the
                // identity check after it.
                object photo = Assert.Single(editor.PageObject.objectsEX_list);
                ApplyTemplate(window, setId);
                Assert.Same(photo, Assert.Single(editor.PageObject.objectsEX_list));
                window.Dispose();
            });
        }

        [Fact]
        public void UndoAndRedoStepThroughTheLayoutsOfTheCurrentPage()
        {
            string setId = StoreTemplate(FourPlaces);
            Ui.Run(() =>
            {
                MainWindow main = WindowWithAPhoto();
                ApplyTemplate(main, setId);
                PhotoEditorCtrl editor = Ui.Field<PhotoPage>(main, "editorPage").PhotoEC_Control;
                // With one photo selected, only the first of the four places is filled, so exactly
                // one box results, at (50, 50).
                PhotoObject box = (PhotoObject)Assert.Single(editor.PageObject.objectsEX_list);
                EditorTests.Drag(editor, box, 40, 20);
                Rectangle dragged = box.Bounds;
                // Menu item 1 holds the Undo and Redo entries, found by their exact text, so a
                // renamed entry makes Single throw.
                Action<string> edit = text => ((ToolStripMenuItem)main.MainMenuStrip.Items[1]).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
                edit("撤销(&U)");
                // Undo returns the box to where the template put it, not to some state before the
                // template.
                Assert.Equal(new Rectangle(50, 50, 300, 200), box.Bounds);
                edit("重做(&Y)");
                Assert.Equal(dragged, box.Bounds);
                main.Dispose();
            });
        }

        [Theory]
        [InlineData(2, new[] { 2 })]
        [InlineData(4, new[] { 4 })]
        [InlineData(6, new[] { 4, 2 })]
        public void TemplateTakesThePhotosItHoldsAndANewPageTheRest(int photos, int[] perPage)
        {
            Ui.Run(() =>
            {
                MainWindow window = new MainWindow();
                PhotoManager manager = Ui.Field<PhotoManager>(window, "photoManager");
                string[] files = Enumerable.Range(0, photos).Select(i => EditorTests.MakePhoto(Color.FromArgb(i * 40, 0, 0))).ToArray();
                // The files go in reversed, yet the order check below expects the original order,
                // so the builder takes photos from the end of the list.
                ArrayList list = new ArrayList(files.Reverse().ToArray());
                TemplatePhotoBuilder builder = new TemplatePhotoBuilder(manager, FourPlaces, list);
                // With four places per page, 6 photos fill the first page with 4 and a new page
                // with the other 2, as the third data row expects.
                builder.TempImageCount = 4;
                builder.PhotoEC_Control = manager.PageManager[0].PhotoEC_Control;
                builder.SetTempToControl();

                Assert.Equal(perPage, manager.PageManager.Select(p => p.PhotoEC_Control.PageObject.objectsEX_list.Count).ToArray());
                Assert.Equal(files, manager.PageManager.SelectMany(Files).ToArray());
                Assert.Equal(new Rectangle(450, 50, 300, 200), ((PhotoObject)manager.PageManager[0].PhotoEC_Control.PageObject.objectsEX_list[1]).Bounds);
                // The last page's Index equals the number of pages the photos fill, e.g. 2 for the
                // 6-photo row.
                Assert.Equal(perPage.Length, manager.PageManager.Last().Index);
                Assert.True(manager.PageManager.Last().Selected);
                window.Dispose();
            });
        }
    }
}
