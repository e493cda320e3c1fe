/*
 * Holds one background or page image entry. The constructor fills the file name, thumbnail and
 * width/height proportion, while the paths, size, check hash and usage count are set afterwards
 * through properties. Setting OrigPath also sets RealPath to the directory of that path. The class
 * declares two change events for thumbnail and photo-book updates. A PhotoPage is also one page
 * of the project: a new page joins pPageSet when its PhotoSourceNativePath is set to a photo, and
 * a page made from a PageObject keeps its photo copy and thumbnail in the project's folders, which
 * LoadCompletePicture fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using _lorlaLor.Builder;
using _lorlaLor.IO;
using _lorlaLor.ProjFile;
using ePhotoMaker;
namespace _lorlaLor.Project
{
    /// <summary>
    /// 底图對象的類
    /// </summary>
    public class PhotoPage
    {
        #region 屬性定義方式
        private string _CheckHashCode;
        private string _OrigPath;//源文件完整路徑－路徑＋文件名＋文件類型
        private string _RealName;//文件名
        private string _RealPath;//文件路徑
        private Image _PageImage;//缩略图

        /// <summary>
        /// Holds whatever value the caller passes; GetHmProportion yields width divided by height,
        /// so 600×800 gives 0.75.
        /// </summary>
        private float _HmProportion;//輔助判斷用

        //擴展特性
        private Size _Size;//圖片大小
        #endregion

        #region 事件方法定義
        //隊列數量的標記
        private int _PageCount;
        /// <summary>
        /// 有圖像在當前PHOTOBOOK上的計數
        /// </summary>
        public int PageUsingCount
        {
            get { return _PageCount; }
            set { _PageCount = value; }
        }
        /// <summary>
        /// Hwpropor 的定義
        /// </summary>
        public float HWProportion
        {
            get { return _HmProportion; }
            set { _HmProportion = value; }
        }
        /// <summary>
        /// ThumbImageChanged事件委托
        /// </summary>
        public event EventHandler ThumbImageChanged;
        /// <summary>
        /// PhotoBookChanged事件委托
        /// </summary>
        public event EventHandler PhotoBookChanged;
        #endregion

        #region _Size定義

        /// <summary>
        /// 圖片大小的獲得方式
        /// </summary>
        public Size Size
        {
            get { return _Size; }
            set { _Size = value; }

        }
        #endregion

        #region 方法定義
        /// <summary>
        /// MyPhoto對象種的校驗HASHCODE
        /// </summary>
        public string CheckHashCode
        {
            get { return _CheckHashCode; }
            set { _CheckHashCode = value; }
        }
        /// <summary>
        /// image的源文件整的完整的絕對路徑
        /// </summary>
        public string OrigPath
        {
            get { return _OrigPath; }
            // Path.GetDirectoryName turns "photos\a.jpg" into "photos"; setting null leaves
            // RealPath unchanged, and RealName is never derived from the path.
            set { _OrigPath = value; if (value != null) RealPath = Path.GetDirectoryName(value); }
        }
        //文件名的獲得+文件名的設置屬性
        /// <summary>
        /// image的文件名
        /// </summary>
        public string RealName
        {
            get { return _RealName; }
            set { _RealName = value; }
        }
        /// <summary>
        /// image的源文件的完整路徑
        /// </summary>
        public string RealPath
        {
            get { return _RealPath; }
            set { _RealPath = value; }
        }
        /// <summary>
        /// Image對象
        /// </summary>
        public Image ThumbImage
        {
            get { return _PageImage; }
            set { _PageImage = value; }
        }
        #endregion
        #region
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_RealName">文件名</param>
        /// <param name="thumbimage">缩略图</param>
        /// <param name="hmpropor">圖片比例值</param>
        public PhotoPage(string _RealName, Image thumbimage, float hmpropor)
        {
            // The parameter has the same name as the field, so this. is needed to assign the
            // field.
            this._RealName = _RealName;
            // The thumbnail is kept by reference, and this class never disposes it.
            this._PageImage = thumbimage;
            this._HmProportion = hmpropor;
        }

        /// <summary>
        /// 新页：设PhotoSourceNativePath时照片加入pPageSet
        /// </summary>
        public PhotoPage()
        {
        }

        /// <summary>
        /// 工程的一页：照片副本在源文件夹的Guid子目录，缩略图在缩略图文件夹
        /// </summary>
        public PhotoPage(PageObject pageObject)
        {
            pPageObject = pageObject;
            PhotoSourceNativePath = AppInfo.AppPath_soucreImages + @"\" + pageObject.Guid + @"\" + pageObject.FileName;
            PhotoThumbNativePath = AppInfo.AppPath_ThumbImages + @"\" + pageObject.Guid + ".jpg";
        }

        /// <summary>
        /// 套用模板时新增的页：页面编辑器由模板生成器填入照片
        /// </summary>
        public PhotoPage(TemplatePhotoBuilder builder)
        {
            this.PhotoEC_Control = new PhotoEditorCtrl();
            builder.PhotoEC_Control = this.PhotoEC_Control;
            this.Package_ID = builder.TempName;
            this.Builder = builder;
        }
        #endregion

        #region 工程照片與模板頁
        private List<int> _TemplateIndexList = new List<int>();

        private string _PhotoSourceNativePath;

        /// <summary>
        /// 照片在工程中的副本。新页（有pPageSet而无pPageObject）设为照片的原路径时，
        /// 生成本页的PageObject并加入pPageSet
        /// </summary>
        public string PhotoSourceNativePath
        {
            get { return _PhotoSourceNativePath; }
            set
            {
                _PhotoSourceNativePath = value;
                if (pPageObject != null || pPageSet == null) return;
                int sequence = 0;
                foreach (PageObject o in pPageSet) sequence = Math.Max(sequence, o.PageSequenceId);
                pPageObject = new PageObject { Guid = System.Guid.NewGuid().ToString("N"), PageName = MyFileOperator.FilterFileName(value), PageSequenceId = sequence + 1, OrigPath = value, FileName = Path.GetFileName(value) };
                pPageSet.Add(pPageObject);
            }
        }
        public string PhotoThumbNativePath { get; set; }
        public Image PhotoSourceImage { get; set; }
        public PageObject pPageObject { get; set; }
        public List<PageObject> pPageSet { get; set; }
        public PhotoEditorCtrl PhotoEC_Control { get; private set; }
        internal TemplatePhotoBuilder Builder { get; private set; }
        public string Package_ID { get; set; }
        public int Index { get; set; }
        public int Sort_Index { get; set; }
        public bool Selected { get; set; }

        /// <summary>
        /// Pages are numbered from 1, the first a right page, so even pages are left pages.
        /// </summary>
        public bool PageType_Left
        {
            get { return Index % 2 == 0; }
        }

        /// <summary>
        /// "sequence,width,height" of each photo box on the page, in the editor's order.
        /// </summary>
        public ArrayList BoxVirtarWidth
        {
            get
            {
                ArrayList boxes = new ArrayList();
                foreach (PhotoObject box in PhotoEC_Control.PageObject.objectsEX_list)
                {
                    boxes.Add(box.I_Sequence + "," + (int)box.Virtarwidth + "," + (int)box.Virtarheight);
                }
                return boxes;
            }
        }

        public List<int> TemplateIndexList
        {
            get { return _TemplateIndexList; }
        }

        /// <summary>
        /// 载入照片：缺少的文件依次补上（页面文件夹中的照片取自原路径，副本取自页面文件夹，
        /// 缩略图取自副本），照片从内存载入，不锁住磁盘文件
        /// </summary>
        public void LoadCompletePicture()
        {
            string pagePhoto = pPageObject.GetPagePath(@"\" + pPageObject.FileName);
            CopyFile(pPageObject.OrigPath, pagePhoto);
            CopyFile(pagePhoto, PhotoSourceNativePath);
            PhotoSourceImage = MyFileOperator.ReadImage(PhotoSourceNativePath);
            HWProportion = ThumbnailHelper.GetHmProportion(PhotoSourceImage, ref _Size);
            OrigPath = pPageObject.OrigPath;
            RealName = pPageObject.FileName;
            if (!File.Exists(PhotoThumbNativePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(PhotoThumbNativePath));
                int height = Math.Max(1, (int)(ThumbnailHelper.ThumbSizeWide / HWProportion));
                using (Bitmap thumb = new Bitmap(PhotoSourceImage, ThumbnailHelper.ThumbSizeWide, height))
                    MyFileOperator.SaveImage(thumb, PhotoThumbNativePath);
            }
            ThumbImage = MyFileOperator.ReadImage(PhotoThumbNativePath);
        }

        private static void CopyFile(string source, string target)
        {
            if (File.Exists(target)) return;
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(source, target);
        }
        #endregion
    }
}
