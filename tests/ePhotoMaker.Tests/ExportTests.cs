/*
 * Tests of publishing and exporting an album: JPG pages, PDF, PowerPoint, a player program and an
 * upload to a local HTTP server, plus page tone from the Edit menu and the per-page PDF converter.
 * Each test gets a new temporary folder, which is also the application data path. WithAlbum gives
 * a shown window with a page for each of two photos. Publish starts a release with a PostQueue as
 * the synchronization context and runs the posted callbacks on the test's thread until the
 * completion text comes or 30 seconds pass with no post. Output lands in the out subfolder and is
 * checked once the window is gone.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using _lorlaLor;
using _lorlaLor.Product;
using _lorlaLor.Project;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace ePhotoMaker.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// GetRandomFileName gives each test instance a folder of its own under a shared parent.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ePhotoMakerTests", Path.GetRandomFileName());

        public ExportTests()
        {
            Directory.CreateDirectory(dir);
            Default.ApplicationDataPath = dir;
        }

        /// <summary>
        /// Runs body on a main window whose album has a page for each of two photos.
        /// </summary>
        private void WithAlbum(Action<MainWindow> body)
        {
            string[] photos = { Path.Combine(dir, "a.jpg"), Path.Combine(dir, "b.jpg") };
            foreach (string photo in photos)
                using (Bitmap bitmap = new Bitmap(120, 90))
                    bitmap.Save(photo, ImageFormat.Jpeg);
            Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    window.Show();
                    window.AddPhotos(photos);
                    body(window);
                }
            });
        }

        /// <summary>
        /// Takes what the release's workers post to the UI thread, for the test to run in turn:
        /// Mono's Windows Forms context posts to the first UI thread of the process only, and each
        /// test has a UI thread of its own.
        /// </summary>
        private class PostQueue : SynchronizationContext
        {
            public readonly BlockingCollection<Action> Posted = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                // The callback is only queued, and runs later on whichever thread takes it from
                // Posted, which in Publish is the test's UI thread.
                Posted.Add(() => d(state));
            }
        }

        /// <summary>
        /// Publishes into out and runs what the workers post until the release ends; gives the
        /// progress texts.
        /// </summary>
        private List<string> Publish(MainWindow window, ReleaseType release)
        {
            PostQueue queue = new PostQueue();
            // Installed before the release starts, so the posts made for it reach this queue.
            SynchronizationContext.SetSynchronizationContext(queue);
            List<string> texts = new List<string>();
            // The progress texts are gathered in order as posted callbacks run on this thread.
            window.Publish(release, Path.Combine(dir, "out"), Path.Combine(dir, "a.jpg"), 80, new Size(400, 300)).ReleaseProgressChanged += (s, e) => texts.Add((string)((ProgressChangedEventArgs)e).UserState);
            Action posted;
            // Stops once the completion text has arrived or when no callback is posted within 30
            // s, the TryTake timeout.
            while (!texts.Contains("发布完成") && queue.Posted.TryTake(out posted, 30000))
                posted();
            return texts;
        }

        [Fact]
        public void PublishWritesTheJpgPagesFittedInTheImageSize()
        {
            WithAlbum(window => Publish(window, ReleaseType.JPG));
            string[] jpgs = Directory.GetFiles(Path.Combine(dir, "out"), "*.jpg").OrderBy(f => f).ToArray();
            // Pages are numbered 001, 002 in order, and an 800 × 1000 page fits 400 × 300 by its
            // height: 300 / 1000 = 0.3 gives 240 × 300.
            Assert.Equal(new[] { "001.jpg", "002.jpg" }, jpgs.Select(Path.GetFileName));
            // 800 × 1000 pages in 400 × 300
            using (Image jpg = Image.FromFile(jpgs[0]))
                Assert.Equal(new Size(240, 300), jpg.Size);
        }

        /// <summary>Whether the image shows red, blue and lime.</summary>
        private static bool[] Shows(Bitmap b)
        {
            // Samples every fourth pixel of every fourth row, width × height / 16 samples: i × 4
            // mod width is the column and (i × 4 / width) × 4 the row; a colour counts as shown
            // when some sample is within 90 of it summed over R, G and B.
            return new[] { Color.Red, Color.Blue, Color.Lime }.Select(c => Enumerable.Range(0, b.Width * b.Height / 16).Select(i => b.GetPixel(i * 4 % b.Width, i * 4 / b.Width * 4))
                .Any(p => Math.Abs(p.R - c.R) + Math.Abs(p.G - c.G) + Math.Abs(p.B - c.B) < 90)).ToArray();
        }

        [Fact]
        public void ATemplateAppliedToTheCurrentPageIsItsPageImageAndWhatIsPublished()
        {
            // Two places, so the template holds two of the three photos and the third goes to a
            // page added after it.
            string setId = ApplyTemplateTests.StoreTemplate("<e><template size=\"800,600\"><page><image imgsize=\"300,400\"/><image imgsize=\"300,400\"/></page></template></e>");
            Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    window.Show();
                    window.AddPhotos(new[] { Color.Red, Color.Blue, Color.Lime }.Select(EditorTests.MakePhoto).ToArray());
                    // The template goes to page 1 with all three photos selected.
                    window.SelectPage(1);
                    foreach (ListViewItem item in ((ListView)window.Controls.Find("photosList", true)[0]).Items)
                        item.Selected = true;
                    ApplyTemplateTests.ApplyTemplate(window, setId);

                    // Loaded again: the current page holds two photos, the page added after it the third.
                    window.AddPhotos(new[] { EditorTests.MakePhoto(Color.White) });
                    ListView pages = (ListView)window.Controls.Find("pagesList", true)[0];
                    Assert.Equal(5, pages.Items.Count);
                    // The current page's thumbnail shows red and blue but no lime, while pages
                    // list item 2 shows lime only.
                    Assert.Equal(new[] { true, true, false }, Shows((Bitmap)window.CurrentPage.PaintThumbImage));
                    Assert.Equal(new[] { false, false, true }, Shows((Bitmap)((PhotoBookPage)pages.Items[2].Tag).PaintThumbImage));
                    Publish(window, ReleaseType.JPG);
                }
            });
            // 002.jpg is the page the template went to and must show the same two colours as its
            // thumbnail.
            using (Bitmap jpg = new Bitmap(Path.Combine(dir, "out", "002.jpg")))
                Assert.Equal(new[] { true, true, false }, Shows(jpg));
        }

        [Fact]
        public void GrayscaleAndSepiaUnderEditToneEveryPageAndItsThumbnailUntilUnticked()
        {
            Ui.Run(() =>
            {
                using (MainWindow window = new MainWindow())
                {
                    window.Show();
                    window.AddPhotos(new[] { Color.Red, Color.Blue }.Select(EditorTests.MakePhoto).ToArray());
                    ListView pages = (ListView)window.Controls.Find("pagesList", true)[0];
                    // For each page, the centre pixels of its painted thumbnail and of its image
                    // in the pages list, so both views are checked together.
                    Func<Color[]> middles = () => pages.Items.Cast<ListViewItem>().SelectMany(i => new[] { (Bitmap)((PhotoBookPage)i.Tag).PaintThumbImage, (Bitmap)pages.LargeImageList.Images[i.ImageKey] })
                        .Select(b => b.GetPixel(b.Width / 2, b.Height / 2)).ToArray();
                    Color[] colours = middles();
                    ToolStripItemCollection edit = ((ToolStripMenuItem)window.MainMenuStrip.Items[1]).DropDownItems;
                    ToolStripMenuItem grey = edit.OfType<ToolStripMenuItem>().Single(i => i.Text.StartsWith("黑白")), sepia = edit.OfType<ToolStripMenuItem>().Single(i => i.Text.StartsWith("怀旧"));
                    grey.PerformClick();
                    // Grey makes R, G and B equal, and each centre must also be darker than 200.
                    Assert.All(middles(), c => Assert.True(c.R == c.G && c.G == c.B && c.R < 200, c.ToString()));
                    // Ticking sepia unticks grey, and sepia tints each centre so that R > G > B.
                    sepia.PerformClick();
                    Assert.False(grey.Checked);
                    Assert.All(middles(), c => Assert.True(c.R > c.G && c.G > c.B, c.ToString()));
                    // Clicking sepia again unticks it and restores the original colours exactly.
                    sepia.PerformClick();
                    Assert.Equal(colours, middles());
                }
            });
        }

        [Fact]
        public void ExportPdfWritesAPdfForEachPage()
        {
            WithAlbum(window => Publish(window, ReleaseType.PDF));
            string[] pdfs = Directory.GetFiles(Path.Combine(dir, "out"), "*.pdf");
            Assert.Equal(2, pdfs.Length);
            // Import mode opens the file for reading its pages; each PDF must hold one page.
            using (PdfDocument pdf = PdfReader.Open(pdfs[0], PdfDocumentOpenMode.Import))
                Assert.Equal(1, pdf.PageCount);
        }

        [Fact]
        public void ExportPowerPointWritesASlideForEachPageFromTheTemplate()
        {
            // The system and start paths point at the test folder, where the export leaves
            // template/AirPhoto_template.pptx.
            Default.Systemdirectory = Default.ApplicationStartPath = dir;
            string file = Path.Combine(dir, "album.pptx");
            ProductReleaseIndex releaseIndex = null;
            WithAlbum(window => releaseIndex = window.ExportPowerPoint(file));
            Assert.True(File.Exists(Path.Combine(dir, "template", "AirPhoto_template.pptx")));
            using (PresentationDocument pptx = PresentationDocument.Open(file, false))
                Assert.Equal(2, pptx.PresentationPart.SlideParts.Count());
            // ReleaseIndex ends equal to the number of PowerPoint entry effects, counted from the
            // interop enum.
            Assert.Equal(Enum.GetValues(typeof(Microsoft.Office.Interop.PowerPoint.PpEntryEffect)).Length, releaseIndex.ReleaseIndex);
        }

        [Fact]
        public void DoWorkRunsTheWorkersOfItsTypeInTurnAndUploads()
        {
            Default.ApplicationStartPath = AppDomain.CurrentDomain.BaseDirectory;
            // The UploadServer setting points at a port free now: a port just closed may wait.
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            // The generated Settings class is reached by reflection, and its UploadServer value is
            // pointed at the local server.
            object settings = typeof(Program).Assembly.GetType("ePhotoMaker.Properties.Settings").GetProperty("Default").GetValue(null);
            settings.GetType().GetProperty("UploadServer").SetValue(settings, address);
            HttpListener server = UploadServer.UploadServer.Start(address, Path.Combine(dir, "server"));
            List<string> texts = null;
            try
            {
                // Four release kinds are combined in one set of flags, and the progress texts show
                // their order.
                WithAlbum(window => texts = Publish(window, ReleaseType.Upload | ReleaseType.PlayerEXE | ReleaseType.PDF | ReleaseType.JPG));
            }
            finally
            {
                server.Close();
            }
            // Only the first word of each text is kept and repeats are dropped, so the check
            // covers which steps ran and in what order: JPG, PDF, player, upload, done.
            Assert.Equal(new[] { "生成JPG", "生成PDF", "生成播放程序", "上传", "发布完成" }, texts.Select(t => t.Split(' ')[0]).Distinct());
            // The upload must deliver both JPG pages into server/out.
            Assert.Equal(new[] { "001.jpg", "002.jpg" }, Directory.GetFiles(Path.Combine(dir, "server", "out")).Select(Path.GetFileName).OrderBy(f => f));
            Assert.True(File.Exists(Path.Combine(dir, "out", "Player.exe")));
            // player.xml names a.jpg, the music file given to Publish, by its file name only.
            Assert.Equal("a.jpg", XElement.Load(Path.Combine(dir, "out", "player.xml")).Element("music").Value);
        }

        private Convert2Pdf PageConverter(bool pageFile, bool frontImage, int outtype)
        {
            // Each input file is written only when asked for, so the missing-file theory can leave
            // out either of them.
            if (pageFile)
                File.WriteAllText(Path.Combine(dir, "p1.xml"), "<page/>");
            if (frontImage)
                using (Bitmap bmp = new Bitmap(400, 300))
                    bmp.Save(Path.Combine(dir, "p1.jpg"));
            Convert2Pdf converter = new Convert2Pdf();
            // The page p1 reads p1.xml, with p1.jpg in dir as its image, and the PDF is written to
            // dir as p1.pdf.
            converter.MyC2pData = new C2pStruct
            {
                c2ppage = new MyPage { PageName = "p1", Pagepath = Path.Combine(dir, "p1.xml"), imgdir = dir, imgfilename = "p1.jpg" },
                outdir = dir,
                outtype = outtype
            };
            return converter;
        }

        [Theory]
        [InlineData(0, 780)]
        [InlineData(1, 540)]
        public void ConvertingWritesOnePdfPageOfTheSlideSize(int outtype, int width)
        {
            PageConverter(true, true, outtype).Converting(_lorlaLor.Builder.ProductReleaseIndex.HMCreateSimple);
            using (PdfDocument pdf = PdfReader.Open(Path.Combine(dir, "p1.pdf"), PdfDocumentOpenMode.Import))
            {
                Assert.Equal(1, pdf.PageCount);
                // outtype 0 gives a 780-point page width and 1 gives 540, with a height of 540
                // either way.
                Assert.Equal(width, (int)pdf.Pages[0].Width.Point);
                Assert.Equal(540, (int)pdf.Pages[0].Height.Point);
            }
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void ConvertingWritesNothingWhenAFileIsMissing(bool pageFile, bool frontImage)
        {
            PageConverter(pageFile, frontImage, 0).Converting(_lorlaLor.Builder.ProductReleaseIndex.HMCreateSimple);
            // Without the page XML or without the image, Converting writes no PDF.
            Assert.False(File.Exists(Path.Combine(dir, "p1.pdf")));
        }
    }
}
