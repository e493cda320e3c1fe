/*
 * Carries the settings for publishing an album: output folder, background music path, JPEG
 * quality, output image size and a PDF converter. DoWork runs the workers of its ReleaseType in
 * turn, each on a BackgroundWorker that the next one follows when it completes: JPG pages, PDF
 * pages (through MyConvert2Pdf), the player program with the music, and the upload of the JPG
 * pages to the UploadServer setting's server, into the folder named like OutPutFilePath. The
 * progress goes out through ReleaseProgressChanged as ProgressChangedEventArgs: the percentage of
 * the current work, and its title and step as the user state; "发布完成" ends the release. The
 * static helpers draw a PhotoBookPage's image at the sizes their names give.
 */
using System;
using System.Collections.Generic;
using _lorlaLor.Project;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml.Linq;
using _lorlaLor.Product;
using _fenmeVikDB.Model;


namespace _lorlaLor.Product
{
    /// <summary>
    /// 作品在发布时要进行的工作.
    /// </summary>
    public class ProductRelease
    {
        /// <summary>
        /// 返回或设定生成JPG后的保存文件夹路径
        /// </summary>
        public string OutPutFilePath { get; set; }
        /// <summary>
        /// 背景音乐文件路径
        /// </summary>
        public string MusicFilePath { get; set; }
        /// <summary>
        /// 输出的jpg的质量
        /// </summary>
        public int ImageQu { get; set; }


        /// <summary>
        /// 返回或设定转PDF
        /// </summary>
        public Convert2Pdf MyConvert2Pdf { get; set; }

        /// <summary>
        /// 要发布的相册页面
        /// </summary>
        public List<PhotoBookPage> Pages { get; set; }

        #region 变量定义

        private FlyProject MyProject;


        private int _currentIndex;

        private ReleaseType _myReleaseType;


        /// <summary>
        /// 正在进行的发布工作（生成JPG、PDF、播放程序或上传）
        /// </summary>
        private BackgroundWorker _worker;

        /// <summary>
        /// Backing store for ReleaseProgressChanged; it is null while nobody is subscribed.
        /// </summary>
        private EventHandler _ReleaseProgressChanged;
        //事件用
        private string _title;
        private string _text;
        private int _total;
        private Size _imageSize;

        #endregion

        #region 事件定义

        /// <summary>
        /// 发布进度改变事件
        /// </summary>
        public event EventHandler ReleaseProgressChanged
        {
            // Handlers live in a private delegate field rather than a field-like event. Combine
            // with a null field returns the new handler. Remove of the last handler leaves null,
            // so any invocation of _ReleaseProgressChanged needs a null check first.
            add { _ReleaseProgressChanged = (EventHandler)EventHandler.Combine(_ReleaseProgressChanged, value); }
            remove { _ReleaseProgressChanged = (EventHandler)EventHandler.Remove(_ReleaseProgressChanged, value); }
        }
        #endregion

        /// <summary>
        /// 转换为JPG文件的尺寸
        /// </summary>
        public Size ImageSize
        {
            // Stored as given; a Size with zero width or height is not rejected here.
            get { return _imageSize;}
            set { _imageSize = value; }
        }

        public ProductRelease(ReleaseType _ProductType)
        {
            _myReleaseType = _ProductType;
            ImageQu = 90;
            _imageSize = new Size(800, 600);
            MyConvert2Pdf = new Convert2Pdf();
            Pages = new List<PhotoBookPage>();
        }

        #region 检查生成图片

        /// <summary>
        /// 检查图片
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool CheckingGenerateJPG(string path)
        {
            // True when every page has its JPG in path.
            for (int i = 0; i < Pages.Count; i++)
            {
                if (!File.Exists(JpgPath(path, i)))
                    return false;
            }
            return true;
        }

        private static string JpgPath(string path, int index)
        {
            return Path.Combine(path, (index + 1).ToString("D3") + ".jpg");
        }

        /// <summary>
        /// 报告进度
        /// </summary>
        /// <param name="value"></param>
        private void ReportProgress(int value)
        {
            _text = value + "/" + _total;
            _worker.ReportProgress(_total == 0 ? 100 : value * 100 / _total, _title + " " + _text);
        }


        /// <summary>
        /// 进度值改变
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (_ReleaseProgressChanged != null)
                _ReleaseProgressChanged(this, e);
        }
        #endregion

        #region 转换分开
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _jpgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            _title = "生成JPG";
            _total = Pages.Count;
            Directory.CreateDirectory(OutPutFilePath);
            ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), codec => codec.FormatID == ImageFormat.Jpeg.Guid);
            EncoderParameters quality = new EncoderParameters(1);
            quality.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)ImageQu);
            for (int i = 0; i < Pages.Count; i++)
            {
                using (Image page = GetPageImage(Pages[i]))
                using (Image jpg = Fit(page, ImageSize.Width, ImageSize.Height))
                using (FileStream file = File.Create(JpgPath(OutPutFilePath, i)))
                    jpg.Save(file, jpeg, quality);
                ReportProgress(i + 1);
            }
        }
        /// <summary>
        /// 转出PDF
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _PdfWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Each page's image, fitted on the slide below its 10-point top margin, is its PDF's
            // front image; a square page gets a square slide.
            _title = "生成PDF";
            _total = Pages.Count;
            Directory.CreateDirectory(OutPutFilePath);
            Pager pager = new Pager(Pages.ConvertAll(page => page.pPageObject));
            for (int i = 0; i < Pages.Count; i++)
            {
                bool square = Pages[i].Width == Pages[i].Height;
                short slideWidth = (short)(square ? 540 : 780);
                MyPage page = pager.GetPage(i);
                page.imgdir = Path.Combine(Path.GetTempPath(), "ePhotoMaker");
                Directory.CreateDirectory(page.imgdir);
                using (Image image = Fit(Pages[i].PaintThumbImage, slideWidth, 530))
                using (FileStream file = File.Create(Path.Combine(page.imgdir, page.imgfilename)))
                    image.Save(file, ImageFormat.Jpeg);
                MyConvert2Pdf.MyC2pData = new C2pStruct { c2ppage = page, outdir = OutPutFilePath, outtype = (int)(square ? Convert_sizetype.Square : Convert_sizetype.A4), numericWidth = slideWidth };
                MyConvert2Pdf.Converting(_lorlaLor.Builder.ProductReleaseIndex.HMCreateSimple);
                ReportProgress(i + 1);
            }
        }
        /// <summary>
        /// 转出EXE
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _PlayerEXEWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The player program goes beside the JPG pages and the music, with player.xml naming
            // them in order.
            if (!CheckingGenerateJPG(OutPutFilePath))
                _jpgWorker_DoWork(sender, e);
            _title = "生成播放程序";
            _total = 1;
            File.Copy(Path.Combine(Default.ApplicationStartPath, "Player.exe"), Path.Combine(OutPutFilePath, "Player.exe"), true);
            XElement player = new XElement("player");
            if (File.Exists(MusicFilePath))
            {
                File.Copy(MusicFilePath, Path.Combine(OutPutFilePath, Path.GetFileName(MusicFilePath)), true);
                player.Add(new XElement("music", Path.GetFileName(MusicFilePath)));
            }
            for (int i = 0; i < Pages.Count; i++)
                player.Add(new XElement("page", Path.GetFileName(JpgPath(OutPutFilePath, i))));
            player.Save(Path.Combine(OutPutFilePath, "player.xml"));
            ReportProgress(1);
        }

        /// <summary>
        /// 上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _UploadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!CheckingGenerateJPG(OutPutFilePath))
                _jpgWorker_DoWork(sender, e);
            _title = "上传";
            _total = Pages.Count;
            string album = Uri.EscapeDataString(Path.GetFileName(Path.GetFullPath(OutPutFilePath).TrimEnd(Path.DirectorySeparatorChar)));
            using (WebClient client = new WebClient())
            {
                for (int i = 0; i < Pages.Count; i++)
                {
                    string jpg = JpgPath(OutPutFilePath, i);
                    client.UploadData(ePhotoMaker.Properties.Settings.Default.UploadServer + album + "/" + Path.GetFileName(jpg), "PUT", File.ReadAllBytes(jpg));
                    ReportProgress(i + 1);
                }
            }
        }
        #endregion

        /// <summary>
        /// 发布项目操作
        /// </summary>
        public void DoWork()
        {
            _currentIndex = 0;
            RunNextWorker();
        }

        /// <summary>
        /// 执行下一项发布工作
        /// </summary>
        private void RunNextWorker()
        {
            // The workers run in the order of the ReleaseType flags: JPG, PDF, PlayerEXE, Upload.
            DoWorkEventHandler[] workers = { _jpgWorker_DoWork, _PdfWorker_DoWork, _PlayerEXEWorker_DoWork, _UploadWorker_DoWork };
            while (_currentIndex < workers.Length && (_myReleaseType & (ReleaseType)(1 << _currentIndex)) == 0)
                _currentIndex++;
            if (_currentIndex == workers.Length)
            {
                _worker_ProgressChanged(this, new ProgressChangedEventArgs(100, "发布完成"));
                return;
            }
            _worker = new BackgroundWorker();
            _worker.WorkerReportsProgress = true;
            _worker.ProgressChanged += new ProgressChangedEventHandler(_worker_ProgressChanged);
            _worker.DoWork += workers[_currentIndex++];
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
            _worker.RunWorkerAsync();
        }

        #region BackgroundWorker_RunWorkerCompleted
        /// <summary>
        ///     RunWorkerCompleted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _backgroundWorker_RunWorkerCompleted(object sender, EventArgs e)
        {
            Exception error = ((RunWorkerCompletedEventArgs)e).Error;
            if (error != null)
                Default.SaveProjectLog("发布报错：" + error.Message);
            RunNextWorker();
        }

        #endregion

        /// <summary>
        /// 取得指定相册页面的缩略图。（800*600）
        /// </summary>
        /// <param name="MyPage">指定页面</param>
        /// <returns></returns>
        public static Image GetPage800Image(PhotoBookPage MyPage)
        {
            return Fit(MyPage.PaintThumbImage, 800, 600);
        }
        /// <summary>
        /// 取得看的到的背景图。（800*600）
        /// </summary>
        /// <param name="MyPage"></param>
        /// <returns></returns>
        public static Image GetPageUnBackImage(PhotoBookPage MyPage)
        {
            // The page's photo alone, without the page it is drawn on.
            return Fit(MyPage.PhotoSourceImage, 800, 600);
        }

        /// <summary>
        /// 取得指定相册页面的缩略图。（1280*960）
        /// </summary>
        /// <param name="MyPage">指定页面</param>
        /// <returns></returns>
        public static Image GetPage1280Image(PhotoBookPage MyPage)
        {
            return Fit(MyPage.PaintThumbImage, 1280, 960);
        }

        public static Image GetPageImage(PhotoBookPage MyPage)
        {
            return new Bitmap(MyPage.PaintThumbImage);
        }

        /// <summary>
        /// 按比例缩放图像，使其放得进width*height
        /// </summary>
        private static Image Fit(Image image, int width, int height)
        {
            Size size = ePhotoMaker.DbTool.CalFitSize(width, height, image.Width, image.Height);
            return new Bitmap(image, Math.Max(1, size.Width), Math.Max(1, size.Height));
        }
    }


}
