/*
 * Holds the pages of one album as a list of PhotoBookPage, and owns the thumbnail and page image
 * lists that the UI can read or replace. Its static SortPhotoBook comparison can be passed to
 * List.Sort and orders pages first by page XML type, then by each page's SortIndex. The class also
 * exposes a PhotoBookChanged event and can be disposed like any IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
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

        private ImageEffects _imageEffects;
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
        }
        #endregion

        public void Load(FlyProject MyProject)
        {
         
        }
        public void Load()
        {
           
        }

       

        private void RemoveUnUsedImage()
        {
        }


        /// <summary>
        /// 缩略图列表项
        /// </summary>
        public void FillThumbImageList()
        {
            
        }

        /// <summary>
        /// 填充PageImageList
        /// </summary>
        public void FillPhotoPageImageList()
        {
         
        }


        public void DeletePage(PhotoBookPage Mypage) { 
        }

        /// <summary>
        /// 更新缩略图的封面
        /// </summary>
        /// <param name="MyPage"></param>
        public void UpdatePageImage(PhotoBookPage MyPage)
        {
            
        }
        #region IDisposable 成员

        public void Dispose()
        {
            
        }

        #endregion
    }
}
