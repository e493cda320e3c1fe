/*
 * Turns page images into PDF files by driving PowerPoint. Each image is saved as a .bmp, placed on
 * its own slide of a hidden presentation, and the presentation is saved as PDF. Converting builds
 * outpath from outdir and the page file's name, checks that the page file and front image exist,
 * then calls SimplePhotoBooksCreatePdf with a copy of CreateSlidesImageArr, which then holds the
 * page's front image; outtype gives the Convert_sizetype of the slides. MyC2pData must be
 * filled before Converting is called. Errors during the build are written to the trace log and not
 * rethrown.
 */
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System.IO;
using System.Drawing;
using _lorlaLor.Builder;

namespace _lorlaLor.Product
{
    /// <summary>
    /// 將頁面轉換成PDF格式的對象類
    /// </summary>
    public class Convert2Pdf
    {
        /// <summary>
        /// 组成成品对象PowerPoint Slides的Picture
        /// </summary>
        Image[] CreateSlidesImageArr;
        /// <summary>
        /// 制作的成品的尺寸类型（尺寸類型的Index）
        /// </summary>
        Convert_sizetype MyImgSizeRate;
        bool IsConverted;
        /// <summary>
        /// The PowerPoint process id, as TemplatePhotoBooksCreatePdf finds it.
        /// </summary>
        public int processId;
        C2pStruct _C2pData;
        /// <summary>
        /// 轉化PDF的上下文數據
        /// </summary>
        public C2pStruct MyC2pData
        {
            get { return _C2pData; }
            set { _C2pData = value; }
        }
        /// <summary>
        /// 將書頁轉成PDF 格式的對象
        /// </summary>
        /// <param name="ReleaseIndexChange">產品類別</param>
        public void Converting(ProductReleaseIndex ReleaseIndexChange)
        {
                // For example, outdir "out" and Pagepath "pages\p1.xml" give out\p1.pdf; the value
                // is written straight into the backing field so that it persists.
                _C2pData.outpath=this._C2pData.outdir+@"\"+Path.GetFileNameWithoutExtension(_C2pData.c2ppage.Pagepath) + ".pdf";
                if(File.Exists(_C2pData.c2ppage.Pagepath))
                {
                     string front_image = _C2pData.c2ppage.imgdir + @"\" + _C2pData.c2ppage.imgfilename;
                     if (File.Exists(front_image))
                     {
                        this.CreateSlidesImageArr = new Image[] { new Bitmap(new MemoryStream(File.ReadAllBytes(front_image))) };
                        this.MyImgSizeRate = (Convert_sizetype)_C2pData.outtype;
                        switch (ReleaseIndexChange)
                        {
                            case ProductReleaseIndex.HMCreateSimple:
                            default:
                                // Array.Clone is shallow: the array is new, but the Image objects
                                // are shared with CreateSlidesImageArr.
                                SimplePhotoBooksCreatePdf((Image[])this.CreateSlidesImageArr.Clone(), this._C2pData.outpath);
                                break;
                        }
                        GC.Collect();
                     }
                }
        }
        private void SimplePhotoBooksCreatePdf(Image[] imgs, string outfileName)
        {
            Application app = null;
            try
            {
                app = new Application();
                // PowerPoint runs hidden, and the presentation is added without a window.
                app.Visible = MsoTriState.msoFalse;

                Presentation ppt = app.Presentations.Add(MsoTriState.msoFalse);
                
                // The square slide size is used only for Convert_sizetype.Square; every other size
                // type gets A4.
                if(MyImgSizeRate==Convert_sizetype.Square)
                    ppt.PageSetup.SlideSize = PpSlideSizeType.ppSlideSizeSquare;
                else
                    ppt.PageSetup.SlideSize = PpSlideSizeType.ppSlideSizeA4Paper;
                
                #region 以Slide添加，将照片放到文稿中
                for (int i = 0; i < imgs.Length; i++)
                {
                    // The cast throws InvalidCastException for a non-bitmap image, and the outer
                    // catch then stops the whole conversion.
                    Bitmap img_bmp = (Bitmap)imgs[i];
                    // Temporary files named 0.bmp, 1.bmp and so on are written to outdir,
                    // replacing files of the same name. GDI+ opens the path itself, so it is
                    // joined with the system's separator (and images are read through streams).
                    string path = Path.Combine(this._C2pData.outdir, i + ".bmp");
                    img_bmp.Save(path);
                    
                    // Slide indices in PowerPoint start at 1, hence i + 1.
                    Slide slide = ppt.Slides.Add(i + 1, PpSlideLayout.ppLayoutTextAndClipArtVerticalText);
                    slide.RulersVisible = MsoTriState.msoFalse;//不顯示格尺

                    float left = 0f;
                    if (this.MyC2pData.c2ppage.pyfix == PhotoFix.Left)
                        left = 0f;
                    else
                        left = (_C2pData.numericWidth - imgs[i].Width) / 2;

                    // The picture is embedded rather than linked, placed 10 points from the top,
                    // and sized using the pixel counts as point values.
                    slide.Shapes.AddPicture(path, MsoTriState.msoFalse, MsoTriState.msoTrue, left, 10f, imgs[i].Width, imgs[i].Height);
                }
                #endregion
                ppt.SaveAs(outfileName, PpSaveAsFileType.ppSaveAsPDF, MsoTriState.msoTrue);//PDF
                ppt.Close();

                // Pauses of 200 ms around Quit give PowerPoint time to finish before NotifyExeExit
                // is called.
                AppThread.Delaytime(200);
                app.Quit();

                AppThread.Delaytime(200);

                FunctionAPI.NotifyExeExit("POWERPLNT.DLL");
            }
            catch (Exception e)
            {
                TraceHelper.WriteTraceLog("写入pdf时报错：" + e.Message);
                // The hidden PowerPoint is ended on an error too; an error in ending it is not
                // rethrown either.
                try { if (app != null) app.Quit(); } catch { }
            }
        }
        private void TemplatePhotoBooksCreatePdf(Image[] imgs, int HmType, int W, int H, string TargetDir, string PageName, string[] pathArray, Size[] imgOutSizes)
        {
            Application app = null;
            
            // Stops at once when the first output size is (0, 0), the value the size helpers
            // return when no resize applies.
            if (imgOutSizes[0].Equals(new Size(0,0)))
                return ;
            try
            {
                
                app = new Application();
                app.Visible = MsoTriState.msoFalse;
                Presentation ppt = app.Presentations.Add(MsoTriState.msoFalse);
                if (W == 300 && H == 300) ppt.PageSetup.SlideSize = PpSlideSizeType.ppSlideSizeSquare;
                else ppt.PageSetup.SlideSize = PpSlideSizeType.ppSlideSizeA4Paper;

                #region 依照模版指定的數量(依寫頁面空模板組成 讀xml)，指定張數(每頁包含的張數)，將照片放到文稿中

                // HmType is the number of images, so pathArray, imgOutSizes and imgs each need at
                // least HmType entries.
                for (int i = 0; i < HmType; i++)
                {
                    Image image0 = Image.FromFile(pathArray[i]);
                    // The size (-1, -1) means the loaded image is used as it is; any other size
                    // redraws it, scaled, into a new bitmap.
                    if (imgOutSizes[i] != new Size(-1, -1))
                    {
                        imgs[i] = new Bitmap(imgOutSizes[i].Width, imgOutSizes[i].Height);
                        using (Graphics Ig = Graphics.FromImage(imgs[i]))
                        {
                            Ig.DrawImage(image0, 0, 0, imgOutSizes[i].Width, imgOutSizes[i].Height);

                            Ig.Dispose();
                        }
                        image0.Dispose();
                    }
                    else
                        imgs[i] = image0;

                    Rectangle CloneRectangle = new Rectangle(0, 0, imgs[i].Width, imgs[i].Height);
                    //新方式下為讀回PNG，在創建構造函數裡取到的站位圖像是以對象的形式保存在	imgs[i]

                    imgs[i] = Tool.GetCloneImage(imgs[i], CloneRectangle);

                    // The temporary files are named PageName_tmp_i.bmp, and the output is
                    // PageName_pdf.pdf, both in TargetDir.
                    string path = TargetDir + @"/"+this.MyC2pData.c2ppage.PageName+"_tmp_" + i + ".bmp";
                    imgs[i].Save(path);
                    Slide slide = ppt.Slides.Add(i+1, PpSlideLayout.ppLayoutTextAndClipArtVerticalText);
                    slide.RulersVisible = MsoTriState.msoFalse;//不顯示格尺
                    slide.Shapes.AddPicture(path, MsoTriState.msoFalse, MsoTriState.msoTrue, 0.0f, 0.0f,imgs[i].Width, imgs[i].Height);
                }

                #endregion
                ppt.SaveAs(TargetDir + @"/" + this.MyC2pData.c2ppage.PageName + @"_pdf.pdf", PpSaveAsFileType.ppSaveAsPDF, MsoTriState.msoTrue);//PDF
                ppt.Close();
                AppThread.Delaytime(200);
                app.Quit();
                // The window handle gives PowerPoint's process id in processId. When a POWERPNT
                // process is open and that id was found, Tool.StopProcess ends it. The loop exits
                // once such a process is reported open or the lookup returns 0.
                while (app != null)
                {
                    int threadId = FunctionAPI.GetWindowThreadProcessId(new IntPtr(app.HWND), out processId);
                    bool powerPointOpen = FunctionAPI.IsProcessOpen("POWERPNT");
                    if (powerPointOpen && threadId != 0)
                    {
                        Tool.StopProcess(processId);
                        GC.Collect();
                    }
                    if (powerPointOpen || threadId == 0) break;
                }
                FunctionAPI.NotifyExeExit("POWERPLNT.DLL");
            }
            catch (Exception e)
            {
                TraceHelper.WriteTraceLog("写入pdf时报错：" + e.Message);
                try { if (app != null) app.Quit(); } catch { }
            }
        }
    }

    /// <summary>
    /// The conversion context. Because it is a struct, the MyC2pData getter returns a copy, and
    /// only writes to the _C2pData field persist. numericWidth sets the centring in
    /// SimplePhotoBooksCreatePdf, and outpath is computed by Converting.
    /// </summary>
    public struct C2pStruct 
    {
        public MyPage c2ppage;
        public string outpath;
        public string outdir;
        public int outtype;
        public short numericWidth;
        public short numericHeight;
        public bool iscomorientation;
    }
}
