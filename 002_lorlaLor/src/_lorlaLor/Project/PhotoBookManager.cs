/*
 * Holds the pages of one album as a list of PhotoBookPage, and owns the thumbnail and page image
 * lists that the UI can read or replace. Its static SortPhotoBook comparison can be passed to
 * List.Sort and orders pages first by page XML type, then by each page's SortIndex. The class also
 * exposes a PhotoBookChanged event and can be disposed like any IDisposable. Load builds one page
 * per page of a project: the page's photo is loaded, its layout read from the pages folder (or a
 * one-photo layout made), and its image rendered onto the template set state and saved there; a
 * page that the page editor laid out keeps the image saved there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using _lorlaLor.Builder;
using _lorlaLor.IO;
using _lorlaLor.ProjFile;
using _lorlaLor.Product;
using _fenmeVikDB.DBUtility;
using ImageFilters;


namespace _lorlaLor.Project
{
    /// <summary>
    /// 管理相册中所有页面
    /// </summary>
    public class PhotoBookManager : List<PhotoBookPage>, IDisposable
    {

        private ImageEffects _imageEffects = new ImageEffects();
        private FlyProject _project;

        /// <summary>
        /// 只放一张照片的页面版面：照片的大小与页名
        /// </summary>
        private const string PhotoLayout = "<layout><template><page><image imgsize=\"{0},{1}\" imgpgname=\"{2}\" /></page></template></layout>";

        /// <summary>
        /// 页面绘于其上的模板套状态
        /// </summary>
        public TemplateSetState State { get; } = new TemplateSetState();
        /// <summary>
        /// 页面改变事件
        /// </summary>
        public event EventHandler PhotoBookChanged;

        private ImageList _ThumbImageList;
        /// <summary>
        /// 设置或返回缩略图列表
        /// </summary>
        public ImageList ThumbImageList
        {
            get { return _ThumbImageList; }
            set { _ThumbImageList = value; }
        }
        private ImageList _PageImageList;
        /// <summary>
        /// 返回 PageImageList
        /// </summary>
        public ImageList PageImageList
        {
            get { return _PageImageList; }
            set { _PageImageList = value; }
        }

        /// <summary>
        /// System.Collections.Generic.List<PhotoBookPage>.Sort2  的comparison排序方法
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <returns></returns>
        public static int SortPhotoBook(PhotoBookPage A, PhotoBookPage B)
        {
            // Pages of the same XMLType compare by SortIndex ascending; otherwise the XMLType
            // values alone decide. Example: a page with a lower XMLType and SortIndex 9 still
            // sorts before a page with a higher XMLType and SortIndex 1. List.Sort is unstable, so
            // pages equal in both keys may swap places.
            if (A.PageXmlType == B.PageXmlType)
                return Comparer<int>.Default.Compare(A.SortIndex, B.SortIndex);
            else
                return Comparer<XMLType>.Default.Compare(A.PageXmlType, B.PageXmlType);
        }

        #region 排序

        public void SortByindex()
        {
            Sort(SortPhotoBook);
        }
        #endregion

        public void Load(FlyProject MyProject)
        {
            _project = MyProject;
            Load();
        }

        /// <summary>
        /// 由工程的页集重建各页；有封面时前两页为封面，无封面时末页为封底
        /// </summary>
        public void Load()
        {
            Clear();
            List<PageObject> pageSet = _project.pPageSet;
            bool cover = _project.MyPager.IsTBCover;
            for (int i = 0; i < pageSet.Count; i++)
            {
                PhotoBookPage page = new PhotoBookPage(pageSet[i]);
                page.SortIndex = i;
                page.PageXmlType = cover && i < 2 ? XMLType.Cover : !cover && i > 0 && i == pageSet.Count - 1 ? XMLType.BackCover : XMLType.Page;
                page.LoadCompletePicture();
                string layout = pageSet[i].GetPagePath(".xml");
                string photoLayout = string.Format(PhotoLayout, page.Size.Width, page.Size.Height, SecurityElement.Escape(page.PageName));
                page.XmlInner = File.Exists(layout) ? File.ReadAllText(layout) : photoLayout;
                if (page.XmlInner != photoLayout)
                {
                    // 页面编辑器排过的页：图像是存下的那张
                    page.PaintThumbImage = MyFileOperator.ReadImage(pageSet[i].GetPagePath(".jpg"));
                    page.Width = page.PaintThumbImage.Width;
                    page.Height = page.PaintThumbImage.Height;
                }
                else
                {
                    page.RenderPage(State);
                    SavePage(page);
                }
                Add(page);
            }
            PagesChanged();
        }

        /// <summary>
        /// 删除工程页面文件夹中不属于任何一页的文件
        /// </summary>
        private void RemoveUnUsedImage()
        {
            if (!Directory.Exists(AppInfo.AppPath_pages)) return;
            foreach (string path in Directory.GetFileSystemEntries(AppInfo.AppPath_pages))
            {
                if (!_project.pPageSet.Exists(page => page.Guid == Path.GetFileNameWithoutExtension(path)))
                    MyFileOperator.DeleteFile(path);
            }
        }

        /// <summary>
        /// 缩略图列表项
        /// </summary>
        public void FillThumbImageList()
        {
            if (_ThumbImageList == null) _ThumbImageList = NewImageList(State.PreviewSize);
            _ThumbImageList.Images.Clear();
            foreach (PhotoBookPage page in this)
                _ThumbImageList.Images.Add(page.pPageObject.Guid, _imageEffects.Preview(page.PaintThumbImage, State));
        }

        /// <summary>
        /// 填充PageImageList：各页照片的缩略图
        /// </summary>
        public void FillPhotoPageImageList()
        {
            if (_PageImageList == null) _PageImageList = NewImageList(new Size(ThumbnailHelper.PhotoPageWide, ThumbnailHelper.PhotoPageWide));
            _PageImageList.Images.Clear();
            foreach (PhotoBookPage page in this)
                _PageImageList.Images.Add(page.pPageObject.Guid, page.ThumbImage);
        }

        private static ImageList NewImageList(Size size)
        {
            ImageList list = new ImageList();
            list.ColorDepth = ColorDepth.Depth24Bit;
            list.ImageSize = size;
            return list;
        }

        /// <summary>
        /// 删除一页：移出工程的页集，删去其文件
        /// </summary>
        public void DeletePage(PhotoBookPage Mypage) { 
            Remove(Mypage);
            _project.pPageSet.Remove(Mypage.pPageObject);
            PagesChanged();
        }

        /// <summary>
        /// 更新缩略图的封面：存下页面的图像与版面，重填列表
        /// </summary>
        /// <param name="MyPage"></param>
        public void UpdatePageImage(PhotoBookPage MyPage)
        {
            SavePage(MyPage);
            PagesChanged();
        }

        private static void SavePage(PhotoBookPage page)
        {
            MyFileOperator.SaveImage(page.PaintThumbImage, page.pPageObject.GetPagePath(".jpg"));
            File.WriteAllText(page.pPageObject.GetPagePath(".xml"), page.XmlInner);
        }

        private void PagesChanged()
        {
            SortByindex();
            RemoveUnUsedImage();
            FillThumbImageList();
            FillPhotoPageImageList();
            if (PhotoBookChanged != null) PhotoBookChanged(this, EventArgs.Empty);
        }
        #region IDisposable 成员

        public void Dispose()
        {
            if (_ThumbImageList != null) _ThumbImageList.Dispose();
            if (_PageImageList != null) _PageImageList.Dispose();
            Clear();
        }

        #endregion
    }
}
