/*
 * Exercises the photo side: MainWindow adding, listing and removing photos and album pages,
 * PhotoManager.FillPhotoManager turning files into pages of a FlyProject, and
 * FlyProject.LoadForTemplateSet. It also covers ThumbnailHelper reading template XML and matching
 * photos to slots by proportion, PhotoBookManager rendering tones, and PhotoBookPage's undo stack.
 * xUnit builds a new instance for each test, so the constructor points Default.ApplicationDataPath
 * at a new temp folder every time, and copies, thumbnails and database rows start empty.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _fenmeVikDB.DBUtility;
using _lorlaLor;
using _lorlaLor.Builder;
using _lorlaLor.ProjFile;
using _lorlaLor.Project;
using Xunit;

namespace ePhotoMaker.Tests
{
    public class PhotosTests
    {
        private readonly string camera;

        public PhotosTests()
        {
            Default.ApplicationDataPath = Path.Combine(Path.GetTempPath(), "ephoto-" + Guid.NewGuid().ToString("N"));
            camera = Path.Combine(Default.ApplicationDataPath, "camera");
            Directory.CreateDirectory(camera);
        }

        /// <summary>
        /// Writes a bitmap of one solid colour at the given size. The name may include a subfolder,
        /// which is created, and a ".png" ending picks PNG over JPEG.
        /// </summary>
        private string Photo(string name, int width, int height)
        {
            string path = Path.Combine(camera, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(Color.FromArgb(200, 60, 40));
                bitmap.Save(path, name.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
            }
            return path;
        }

        /// <summary>
        /// The active page shares the project's pPageSet, so pages the manager fills show up in
        /// project.pPageSet.
        /// </summary>
        private static PhotoManager Manager(FlyProject project)
        {
            PhotoManager manager = new PhotoManager();
            manager.ActivePage = new PhotoPage();
            manager.ActivePage.pPageSet = project.pPageSet;
            return manager;
        }

        private static ListView List(MainWindow window, string name)
        {
            // Passing true searches nested child controls, and [0] takes the first match.
            return (ListView)window.Controls.Find(name, true)[0];
        }

        [Fact]
        public void PhotosAreAddedListedAndRemovedWithTheirCopies()
        {
            Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    window.Show();
                    ListView photos = List(window, "photosList");
                    window.AddPhotos(new[] { Photo("a.jpg", 60, 80), Photo("b.png", 80, 60), Photo("c.jpg", 50, 50) });
                    // Items are named after the file names without their extension, in the order
                    // the photos were added.
                    Assert.Equal(new[] { "a", "b", "c" }, photos.Items.Cast<ListViewItem>().Select(i => i.Text));
                    // ImageKey holds the path of the copy the window made of photo "a"; removing
                    // the photo must delete that copy.
                    string copyOfA = photos.Items[0].ImageKey;
                    Assert.True(File.Exists(copyOfA));
                    // Three photos give three thumbnails in AppPath_ThumbImages.
                    Assert.Equal(3, Directory.GetFiles(AppInfo.AppPath_ThumbImages).Length);

                    photos.Items[0].Selected = true;
                    window.RemovePhotos();
                    Assert.False(File.Exists(copyOfA));
                    // Removing a photo also removes its page, so the page list drops from three
                    // entries to two.
                    Assert.Equal(2, List(window, "pagesList").Items.Count);

                    // Of the remaining "b" and "c", index 1 is "c", and KeepPhotos removes every
                    // photo that is not selected.
                    photos.Items[1].Selected = true;
                    window.KeepPhotos();
                    Assert.Equal(new[] { "c" }, photos.Items.Cast<ListViewItem>().Select(i => i.Text));

                    window.RemoveAllPhotos();
                    Assert.Empty(photos.Items);
                    // RemoveAllPhotos deletes the whole folder of source copies, yet adding a
                    // photo afterwards still gives one item.
                    Assert.False(Directory.Exists(AppInfo.AppPath_soucreImages));
                    window.AddPhotos(new[] { Photo("d.jpg", 40, 40) });
                    Assert.Single(photos.Items);
                }
            });
        }

        [Fact]
        public void AlbumPagesAreShownSelectedAndDeleted()
        {
            Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    window.Show();
                    ListView pages = List(window, "pagesList");
                    window.AddPhotos(new[] { Photo("a.jpg", 600, 800), Photo("b.jpg", 800, 600) });
                    Assert.Equal(new[] { "a", "b" }, pages.Items.Cast<ListViewItem>().Select(i => i.Text));

                    window.SelectPage(1);
                    PhotoBookPage page = window.CurrentPage;
                    Assert.Equal("b", page.PageName);
                    // The rendered page thumbnail is 800×1000, not the photo's 800×600.
                    Assert.Equal(new Size(800, 1000), page.PaintThumbImage.Size);
                    // The page's image file must exist while the page does. DeleteCurrentPage
                    // removes it along with the page's photo and thumbnail.
                    string image = page.pPageObject.GetPagePath(".jpg");
                    Assert.True(File.Exists(image));

                    window.DeleteCurrentPage();
                    Assert.Single(pages.Items);
                    Assert.Single(List(window, "photosList").Items);
                    Assert.False(File.Exists(image));
                    Assert.Single(Directory.GetFiles(AppInfo.AppPath_ThumbImages));
                }
            });
        }

        [Fact]
        public void LoadForTemplateSetWritesTheFilesOfEachPage()
        {
            FlyProject project = new FlyProject();
            Manager(project).FillPhotoManager(new[] { Photo("a.jpg", 60, 80) }, true, null);
            // LoadForTemplateSet writes, for each page, the page file, its image, and the
            // background and foreground source files that later become SourceImagePath in set
            // detail rows.
            project.LoadForTemplateSet();
            MyPage page = project.MyPager.GetPage(0);
            Assert.Equal(1, project.MyPager.pPageCount);
            Assert.Equal("a", page.PageName);
            Assert.True(File.Exists(page.Pagepath));
            // imgdir and imgfilename are joined with a backslash, the Windows separator.
            Assert.True(File.Exists(page.imgdir + @"\" + page.imgfilename));
            Assert.True(File.Exists(page.PageBg_LargeSourceNativePath));
            Assert.True(File.Exists(page.PageFg_MiddleSourceNativePath));
        }

        [Fact]
        public void TemplateXmlIsReadAndSlotsFindPhotosByProportion()
        {
            string xml = "<templates><template><page><image imgsize=\"300,400\" imgpgname=\"p1\" /><image imgsize=\"800*600\" imgpgname=\"p2\" /></page></template></templates>";
            // imgsize accepts both "300,400" and "800*600", and each gives width over height:
            // 300/400 = 0.75 and 800/600 ≈ 1.33.
            Assert.Equal(new[] { 0.75f, 800f / 600 }, ThumbnailHelper.GetXmlImageObjects(xml));
            Assert.Equal(new[] { "p1", "p2" }, ThumbnailHelper.GetXmlImagePageNames(xml));
            Assert.Equal(2, ThumbnailHelper.GetXmlImageCount(xml));
            // Text that does not parse as XML gives -1 instead of throwing.
            Assert.Equal(-1, ThumbnailHelper.GetXmlImageCount("not xml"));
            // GetXmlElements collects the text of each mybehavior under element/data.
            Assert.Equal(new[] { "f1" }, ThumbnailHelper.GetXmlElements("<element><data><mybehavior>f1</mybehavior></data></element>"));
            // IsElementIn looks for a TBLELEMENT row with that ElementID in the current data
            // folder's database.
            DbHelperOleDb.Insert("TBLELEMENT", new _fenmeVikDB.Model.TBLELEMENT { ElementID = "e1" });
            Assert.True(ThumbnailHelper.IsElementIn("e1"));
            Assert.False(ThumbnailHelper.IsElementIn("e2"));

            // Photos of proportions 4.0, 1.33 and 0.5, in this order: each band stops elsewhere.
            PhotoManager manager = Manager(new FlyProject());
            manager.FillPhotoManager(new[] { Photo("w.jpg", 160, 40), Photo("l.jpg", 80, 60), Photo("p.jpg", 40, 80) }, true, null);
            // Traced results: a target of 0.6 picks index 2, the 0.5 photo; 1.0 picks index 0; 2.0
            // picks index 1. With a last argument of 0, the result is index 0.
            Assert.Equal(2, ThumbnailHelper.GetDefaultProportionIndex(manager, 0.6f, 5));
            Assert.Equal(0, ThumbnailHelper.GetDefaultProportionIndex(manager, 1.0f, 5));
            Assert.Equal(1, ThumbnailHelper.GetDefaultProportionIndex(manager, 2.0f, 5));
            Assert.Equal(0, ThumbnailHelper.GetDefaultProportionIndex(manager, 0.6f, 0));
        }

        [Fact]
        public void PageImagesAreRenderedWithTheToneOfTheTemplateSet()
        {
            FlyProject project = new FlyProject();
            Manager(project).FillPhotoManager(new[] { Photo("a.png", 400, 400) }, true, null);
            PhotoBookManager book = new PhotoBookManager();
            // Tone flags in State apply when Load renders the pages, so they are set before the
            // load.
            book.State.Grayscale = true;
            book.Load(project);
            Bitmap page = (Bitmap)book[0].PaintThumbImage;
            Color middle = page.GetPixel(400, 500);
            // A grey pixel has R = G = B. The red-brown fill (200,60,40) turns grey in the middle
            // of the page, while the pixel at (2,2) stays white.
            Assert.True(middle.R == middle.G && middle.G == middle.B);
            Assert.Equal(Color.White.ToArgb(), page.GetPixel(2, 2).ToArgb());
            // Page thumbnails in ThumbImageList are 155×193.
            Assert.Equal(new Size(155, 193), book.ThumbImageList.ImageSize);

            book.State.Grayscale = false;
            book.State.Sepia = true;
            // Load with no argument re-renders the project loaded before, now in sepia, which
            // leaves the middle pixel with R > G > B.
            book.Load();
            middle = ((Bitmap)book[0].PaintThumbImage).GetPixel(400, 500);
            Assert.True(middle.R > middle.G && middle.G > middle.B);
        }

        [Fact]
        public void RepeatedNamesGetAStarAndIsAllAddStopsAtTheFirst()
        {
            FlyProject project = new FlyProject();
            PhotoManager manager = Manager(project);
            manager.FillPhotoManager(new[] { Photo("x/a.jpg", 20, 20), Photo("y/a.jpg", 20, 20), Photo("z/a.jpg", 20, 20) }, true, null);
            // Three photos named a.jpg in different folders get one more "*" for each repeat: "a",
            // "a*", "a**".
            Assert.Equal(new[] { "a", "a*", "a**" }, project.pPageSet.Select(p => p.PageName));
            Assert.Equal(3, manager.Count);

            // Adding more keeps the copies and thumbnails of the photos already there.
            string[] thumbs = Directory.GetFiles(AppInfo.AppPath_ThumbImages);
            DateTime[] made = thumbs.Select(File.GetLastWriteTimeUtc).ToArray();
            // With false, the pages already present keep their thumbnails unchanged, as the write
            // times show. Only the first new photo, "b", is added and made active, so the count
            // goes from 3 to 4.
            manager.FillPhotoManager(new[] { Photo("b.jpg", 20, 20), Photo("c.jpg", 20, 20) }, false, null);
            Assert.Equal(made, thumbs.Select(File.GetLastWriteTimeUtc));
            Assert.Equal(4, manager.Count);
            Assert.Equal("b", manager.ActivePage.pPageObject.PageName);
        }

        [Fact]
        public void TheHiddenPageStaysKnownButUnlisted()
        {
            FlyProject project = new FlyProject();
            PhotoManager manager = Manager(project);
            manager.FillPhotoManager(new[] { Photo("a.jpg", 20, 20) }, true, null);
            PhotoPage hidden = new PhotoPage(new PageObject { Guid = "hidden", FileName = "h.jpg", OrigPath = Photo("h.jpg", 20, 20) });
            manager.HidePage = hidden;
            manager.LoadPhotoManager();
            // After LoadPhotoManager, the hidden page is found by its source path, yet it is not
            // counted, so Count stays 1.
            Assert.True(manager.ContainsKey(hidden.PhotoSourceNativePath));
            Assert.Equal(1, manager.Count);
        }

        [Fact]
        public void UndoThenEditDropsTheRedoBranch()
        {
            PhotoBookPage page = new PhotoBookPage(new PageObject { Guid = "g", FileName = "a.jpg" });
            page.XmlInner = "A";
            PhotoBookPage.RedoOrUnDo told = PhotoBookPage.RedoOrUnDo.CanNo;
            // The handler gets the new state as its first argument, cast to the flag enum. It is
            // added after "A", so the first notice comes from "B".
            page.XmlStack.CanRedoOrUnDo += (state, e) => told = (PhotoBookPage.RedoOrUnDo)state;
            page.XmlInner = "B";
            Assert.True(told.HasFlag(PhotoBookPage.RedoOrUnDo.CanUnDo));
            page.XmlInner = "C";
            bool end = false;
            Assert.Equal("B", page.XmlStack.GoPrevious(ref end));
            // After A, B, C and one step back to B, a new edit replaces C, leaving A, B, D: three
            // entries with D on top.
            page.XmlInner = "D";
            Assert.Equal(3, page.XmlStack.ListCount);
            Assert.Equal("D", page.XmlStack.Peek(ref end));
            // At the top there is no next entry, so GoNext returns null and sets end.
            Assert.Null(page.XmlStack.GoNext(ref end));
            Assert.True(end);
            Assert.Equal("B", page.XmlStack.GoPrevious(ref end));
        }
    }
}
