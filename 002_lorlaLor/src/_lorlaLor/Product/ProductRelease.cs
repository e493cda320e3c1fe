/*
 * Carries the settings for publishing an album: output folder, background music path, JPEG
 * quality, output image size and a PDF converter. It also holds a progress event and worker
 * handlers for JPG, PDF, player-program and upload output. The handlers have BackgroundWorker
 * DoWork signatures. The completion handler takes plain EventArgs, so delegate contravariance lets
 * it attach to RunWorkerCompleted. The static helpers each take one PhotoBookPage and return null
 * for it, so callers must check the result for null.
 */
using System;
using System.Collections.Generic;
using _lorlaLor.Project;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;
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

        #region 变量定义

        private FlyProject MyProject;


        private int _currentIndex;

        private ReleaseType _myReleaseType;


        /// <summary>
        /// 生成jpg
        /// </summary>
        private BackgroundWorker _jpgWorker;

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
           
        }

        #region 检查生成图片

        /// <summary>
        /// 检查图片
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool CheckingGenerateJPG(string path)
        {
            // Returns true for any path, including null or a missing file, without touching the
            // disk.
            return true;
        }

        /// <summary>
        /// 报告进度
        /// </summary>
        /// <param name="value"></param>
        private void ReportProgress(int value)
        {

        }


        /// <summary>
        /// 进度值改变
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _jpgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
          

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
  
        }
        /// <summary>
        /// 转出PDF
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _PdfWorker_DoWork(object sender, DoWorkEventArgs e)
        {
           
        }
        /// <summary>
        /// 转出EXE
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _PlayerEXEWorker_DoWork(object sender, DoWorkEventArgs e)
        {
           
        }

        /// <summary>
        /// 上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _UploadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            
        }
        #endregion

        /// <summary>
        /// 发布项目操作
        /// </summary>
        public void DoWork()
        {
            
        }

        /// <summary>
        /// 执行下一项发布工作
        /// </summary>
        private void RunNextWorker()
        {

        }

        #region BackgroundWorker_RunWorkerCompleted
        /// <summary>
        ///     RunWorkerCompleted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _backgroundWorker_RunWorkerCompleted(object sender, EventArgs e)
        {
          
        }

        #endregion

        /// <summary>
        /// 取得指定相册页面的缩略图。（800*600）
        /// </summary>
        /// <param name="MyPage">指定页面</param>
        /// <returns></returns>
        public static Image GetPage800Image(PhotoBookPage MyPage)
        {
            // Returns null for every page, so a caller drawing or saving the result must handle
            // null.
            return null;
        }
        /// <summary>
        /// 取得看的到的背景图。（800*600）
        /// </summary>
        /// <param name="MyPage"></param>
        /// <returns></returns>
        public static Image GetPageUnBackImage(PhotoBookPage MyPage)
        {
            // Same contract as GetPage800Image: null for every page.
            return null;
        }

        /// <summary>
        /// 取得指定相册页面的缩略图。（1280*960）
        /// </summary>
        /// <param name="MyPage">指定页面</param>
        /// <returns></returns>
        public static Image GetPage1280Image(PhotoBookPage MyPage)
        {
            // Same contract as GetPage800Image: null for every page.
            return null;
        }

        public static Image GetPageImage(PhotoBookPage MyPage)
        {
            // Same contract as GetPage800Image: null for every page.
            return null;
        }
    }


}
