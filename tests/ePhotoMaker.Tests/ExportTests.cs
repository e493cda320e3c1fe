using System.Drawing;
using System.IO;
using _lorlaLor;
using _lorlaLor.Builder;
using _lorlaLor.Product;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace ePhotoMaker.Tests
{
    public class ExportTests
    {
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ePhotoMakerTests", Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Default.ApplicationDataPath = dir;
            return dir;
        }

        private static Convert2Pdf PageConverter(string dir, bool pageFile, bool frontImage, int outtype)
        {
            if (pageFile)
                File.WriteAllText(Path.Combine(dir, "p1.xml"), "<page/>");
            if (frontImage)
                using (Bitmap bmp = new Bitmap(400, 300))
                    bmp.Save(Path.Combine(dir, "p1.jpg"));
            Convert2Pdf converter = new Convert2Pdf();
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
            string dir = NewFolder();
            Convert2Pdf converter = PageConverter(dir, true, true, outtype);
            converter.Converting(ProductReleaseIndex.HMCreateSimple);
            using (PdfDocument pdf = PdfReader.Open(Path.Combine(dir, "p1.pdf"), PdfDocumentOpenMode.Import))
            {
                Assert.Equal(1, pdf.PageCount);
                Assert.Equal(width, (int)pdf.Pages[0].Width.Point);
                Assert.Equal(540, (int)pdf.Pages[0].Height.Point);
            }
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void ConvertingWritesNothingWhenAFileIsMissing(bool pageFile, bool frontImage)
        {
            string dir = NewFolder();
            PageConverter(dir, pageFile, frontImage, 0).Converting(ProductReleaseIndex.HMCreateSimple);
            Assert.False(File.Exists(Path.Combine(dir, "p1.pdf")));
        }
    }
}
