/*
 * Keeps a project's photo pages in three linked stores: an ordered list, a dictionary keyed by
 * each page's source path, and an ImageList of thumbnails keyed by that same path. Adding, listing
 * and deleting pages keeps these stores in step. ActivePage must be set before loading, because
 * InitProjectPhotos rebuilds every page from ActivePage.pPageSet. HidePage must be set before
 * AddHidePhoto or LoadPhotoManager. FillPhotoManager registers new file paths against the active
 * page set and then reloads. BindListView pushes 100×100 thumbnails into a ListView. Remove, Clear
 * and ClearSelect also delete the page image files from disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DataLoading;
using _lorlaLor.IO;

namespace _lorlaLor.Project
{
    public class PhotoManager : IDisposable
    {
        private List<PhotoPage> pages;
        private string photosPath;
        /// <summary>
        /// Keyed by PhotoSourceNativePath; ContainsKey, Remove and FillPhotoManager all look pages
        /// up by that path.
        /// </summary>
        private Dictionary<string, PhotoPage> pageDic;
        private string projectPath;
        /// <summary>
        /// Thumbnail images keyed by source path, filled by BindListView and emptied by Clear and
        /// RemovePageImage.
        /// </summary>
        private ImageList imageList;
        private string sourceImagesPath;
        private string thumbImagesPath;
        private FileHashCode fileHashCode;
        private PhotoPage hidePage;//专用来存储被隐藏的页
        private PhotoPage activePage;
        private string pagePath;
        #region IDisposable 成员

        /// <summary>
        /// Empties pages and pageDic rather than nulling them, so Count still works afterwards. The
        /// ImageList itself is disposed, and no files are deleted here.
        /// </summary>
        public void Dispose()
        {
            pages.Clear();
            photosPath = null;
            pageDic.Clear();
            projectPath = null;
            imageList.Dispose();
            sourceImagesPath = null;
            thumbImagesPath = null;
            fileHashCode = null;
            hidePage = null;
            activePage = null;
        }

        #endregion

        private PhotoPageManager pageManager = new PhotoPageManager();

        /// <summary>
        /// 照片寬高比的分界：各頁照片的寬高比，按頁序
        /// </summary>
        public List<float> HWProportionGap
        {
            get { return pages.ConvertAll(page => page.HWProportion); }
        }

        /// <summary>
        /// 擁有本管理器的主窗口
        /// </summary>
        public object Owner { get; set; }

        /// <summary>
        /// 套用模板的頁面
        /// </summary>
        public PhotoPageManager PageManager
        {
            get { return pageManager; }
        }

        public PhotoPage HidePage
        {
            get { return hidePage; }
            set { hidePage = value; }
        }

        /// <summary>
        /// These read straight through to AppInfo statics on every access; the constructor copies
        /// the source and thumbnail paths into fields only once.
        /// </summary>
        public string AppPath_pages
        {
            get { return _lorlaLor.ProjFile.AppInfo.AppPath_pages; }
        }

        public string AppPath_soucreImages
        {
            get { return _lorlaLor.ProjFile.AppInfo.AppPath_soucreImages; }
        }
        public string AppPath_ThumbImages
        {
            get { return _lorlaLor.ProjFile.AppInfo.AppPath_ThumbImages; }
        }

        public PhotoManager()
        {
            pages = new List<PhotoPage>();
            pageDic = new Dictionary<string, PhotoPage>();
            imageList = new ImageList();
            imageList.ImageSize = new Size(100, 100);
            imageList.ColorDepth = ColorDepth.Depth24Bit;
            sourceImagesPath = AppPath_soucreImages;
            thumbImagesPath = AppPath_ThumbImages;
            fileHashCode = new FileHashCode();
        }

        /// <summary>
        /// Only the upper bound is checked: an index at or past Count gives null, but a negative
        /// index reaches the list and throws ArgumentOutOfRangeException.
        /// </summary>
        public PhotoPage GetPhotoPage(int Index)
        {
            if (Index < pages.Count) return pages[Index];
            else return null;
        }

        public string PhotosPath
        {
            get { return photosPath; }
            set { photosPath = value; }
        }

        public int Count
        {
            get { return pages.Count; }
        }
        public List<PhotoPage> FindAll(Predicate<PhotoPage> match)
        {
            return pages.FindAll(match);
        }

        public PhotoPage ActivePage
        {
            get { return activePage; }
            set { activePage = value; }
        }
        public bool ContainsKey(string key)
        {
            return pageDic.ContainsKey(key);
        }

        /// <summary>
        /// 内部从图片管理器移除一个页面，先从字典移除，并且也移除了磁盘文件
        /// </summary>
        /// <param name="page"></param>
        /// <param name="deleteFiles"></param>
        private void RemovePageImage(PhotoPage page, bool deleteFiles)
        {

            // The thumbnail is fetched before it is removed so that it can be disposed once the
            // ImageList has let go of it; if the key is absent the lookup gives null and nothing
            // is disposed.
            Image thumbnail = imageList.Images[page.PhotoSourceNativePath];
            imageList.Images.RemoveByKey(page.PhotoSourceNativePath);
            if (thumbnail != null) thumbnail.Dispose();
            if (deleteFiles)
            {
                try
                {
                    // Both deletions share one try, so if deleting the source file throws,
                    // deleting the thumbnail file is not attempted.
                    if (File.Exists(page.PhotoSourceNativePath)) File.Delete(page.PhotoSourceNativePath);
                    if (File.Exists(page.PhotoThumbNativePath)) File.Delete(page.PhotoThumbNativePath);
                }
                catch//处理因没有或是文件在使用而导致的异常
                { }
            }

        }

        /// <summary>
        /// 从图片管理器移除一个页面，先从字典移除，并且也移除了磁盘文件
        /// 避免用户查看照片后，导致图片【删除不了，同时会在原应用程序目录产生一个磁盘副本】
        /// </summary>
        /// <param name="Page"></param>
        public void Remove(PhotoPage Page)
        {
            // The page leaves the list first; when its path is not in the dictionary, the method
            // returns early without touching the page set, the thumbnail or the files.
            pages.Remove(Page);
            if (pageDic.ContainsKey(Page.PhotoSourceNativePath)) pageDic.Remove(Page.PhotoSourceNativePath);
            else return;
            ActivePage.pPageSet.Remove(Page.pPageObject);
            RemovePageImage(Page, true);

        }

        /// <summary>
        /// 从图片管理器里移除掉所有图片，并从磁盘移除
        /// </summary>
        public void Clear()
        {
            // The ImageList is emptied before the per-page pass, so RemovePageImage finds no
            // thumbnail to dispose and only deletes each page's source and thumbnail files.
            if (imageList != null) imageList.Images.Clear();
            pageDic.Clear();
            pages.RemoveAll(RemovePageMatch);
        }

        private bool RemovePageMatch(PhotoPage page)
        {
            RemovePageImage(page, true);
            return true;
        }


        /// <summary>
        /// 初始化工程到图片管理器的数据加载
        /// 排除隐藏页
        /// </summary>
        public void InitProjectPhotos()
        {
            // Empties the three stores, and keeps the files of the pages, before the pages are
            // rebuilt from ActivePage.pPageSet; ActivePage must not be null.
            if (imageList != null) imageList.Images.Clear();
            pageDic.Clear();
            pages.Clear();
            PhotoPage ph = null;
            foreach (PageObject pObject in ActivePage.pPageSet)
            {
                ph = new PhotoPage(pObject);
                ph.LoadCompletePicture();
                pages.Add(ph);
                // Dictionary.Add throws ArgumentException if two page objects in the set have the
                // same source path.
                pageDic.Add(ph.PhotoSourceNativePath, ph);
            }

        }
        #region 重新获取隐藏页
        /// <summary>
        /// 重新获取项目隐藏页
        /// </summary>
        public void LoadPhotoManager()
        {
            // Rebuilds and then registers the hidden page, which the rebuild's Clear would
            // otherwise drop from the dictionary again.
            InitProjectPhotos();
            AddHidePhoto();

        }
        #endregion

        /// <summary>
        /// 专门用于添加隐藏页
        /// </summary>
        public void AddHidePhoto()
        {
            // Puts HidePage only in the dictionary and not in pages, so ContainsKey sees it but
            // Count, GetPhotoPage and BindListView do not; an existing entry under the same path
            // is overwritten instead of throwing.
            if (pageDic.ContainsKey(HidePage.PhotoSourceNativePath))
                pageDic[HidePage.PhotoSourceNativePath] = HidePage;
            else pageDic.Add(HidePage.PhotoSourceNativePath, HidePage);


        }

        #region 异步添加照片
        /// <summary>
        /// 将选入的照片添加到工作空间,AddPhotoWorker:异步BackgroundWorker,IsAllAdd:图片完全添加，重新刷新工作空间
        /// </summary>
        /// <param name="filepath">添加的重定向路径</param>
        /// <param name="IsAllAdd">刷新工作空间标志</param>
        /// <param name="BGK_AddPhoto">添加按钮异步调用</param>
        public void FillPhotoManager(string[] filepath, bool IsAllAdd, BackgroundWorker BGK_AddPhoto)//异步BGK
        {
            // When this manager holds no more pages than Main_new.Count, everything is cleared
            // first, and through Clear that also deletes those pages' files.
            if (this.Count<=Main_new.Count)
            {
                Clear();
            }
            PhotoPage ph = null;

            if (!Directory.Exists(AppPath_soucreImages)) Directory.CreateDirectory(AppPath_soucreImages);
            if (!Directory.Exists(AppPath_ThumbImages)) Directory.CreateDirectory(AppPath_ThumbImages);
            // Records page names handled in this call: an existing page maps to its Guid, a new
            // page maps to its own name; Hashtable.Add throws on a repeated name.
            System.Collections.Hashtable pageNames = new System.Collections.Hashtable();

            for (int i = 0; i < filepath.Length; i++)
            {

                // For a known path, the page's list position is found by PageSequenceId. If a
                // position is found, the page is reloaded and the path is skipped; if the entry
                // exists only in the dictionary, as the hidden page does, only its thumbnail is
                // dropped, its files are kept, and a new page is made below.
                if (pageDic.ContainsKey(filepath[i]))
                {
                    int PageIndex = -1;
                    for (int j = 0; j < pages.Count; j++)
                    {
                        if (pages[j].pPageObject.PageSequenceId == pageDic[filepath[i]].pPageObject.PageSequenceId)
                        {
                            PageIndex = j;
                            break;
                        }
                    }
                    if (PageIndex >= 0)
                    {
                        ph = pages[PageIndex];
                        try
                        {
                            ph.LoadCompletePicture();
                            // When IsAllAdd is false, processing stops at the first path; for
                            // example, with three paths only the first is handled and becomes
                            // ActivePage.
                            if (IsAllAdd) pageNames.Add(ph.pPageObject.PageName, ph.pPageObject.Guid);
                            else
                            {
                                pageNames.Add(ph.pPageObject.PageName, ph.pPageObject.Guid);
                                ActivePage = ph;
                                break;
                            }
                        }
                        catch
                        {
                            // Reached when the picture load or the name record throws, for example
                            // on a repeated name; the file at that path is then deleted and the
                            // loop moves on.
                            try
                            {
                                File.Delete(filepath[i]);
                            }
                            catch { }
                            continue;
                        }
                        continue;
                    }
                    else
                    {
                        this.RemovePageImage(pageDic[filepath[i]], false);
                    }
                }

                ph = new PhotoPage();
                // ActivePage must be non-null here, since the new page takes its page set.
                ph.pPageSet = ActivePage.pPageSet;//页面来自于相同的主页集
                ph.PhotoSourceNativePath = filepath[i];//原路径
                // A '*' is appended until the name is new: names p1, p1 and p1 become p1, p1* and
                // p1**.
                while (pageNames.ContainsKey(ph.pPageObject.PageName))
                {
                    ph.pPageObject.PageName += "*";
                }
                if (IsAllAdd) pageNames.Add(ph.pPageObject.PageName, ph.pPageObject.PageName);
                else
                {
                    pageNames.Add(ph.pPageObject.PageName, ph.pPageObject.PageName);
                    ActivePage = ph;
                    break;
                }
            }
            // Rebuilds from ActivePage.pPageSet, which is the same set even after ActivePage was
            // switched above.
            InitProjectPhotos();
        }
        #endregion


        /// <summary>
        /// 将图片管理器中的照片加载到工程照片listveiw中
        /// </summary>
        /// <param name="MyView"></param>
        public void BindListView(System.Windows.Forms.ListView MyView)
        {
            foreach (PhotoPage photoPage in pages)
            {
                // The thumbnail is made from a clone, so GetThumbnail never receives the page's
                // own image, and the clone is disposed once it is made; an existing key is
                // overwritten with the new thumbnail.
                Image img;
                using (Image clone = photoPage.PhotoSourceImage.Clone() as Image)
                    img = GetThumbnail(clone);
                if (imageList.Images.ContainsKey(photoPage.PhotoSourceNativePath))
                    imageList.Images[imageList.Images.IndexOfKey(photoPage.PhotoSourceNativePath)] = img;
                else
                {
                    if (!pages.Contains(photoPage)) pages.Add(photoPage);
                    imageList.Images.Add(photoPage.PhotoSourceNativePath, img);
                }

            }
            MyView.BeginUpdate();
            MyView.LargeImageList = imageList;
            MyView.View = View.LargeIcon;
            MyView.Columns.Clear();
            MyView.Items.Clear();
            MyView.LargeImageList = imageList;
            foreach (PhotoPage photoPage in pages)
            {
                ListViewItem item = new ListViewItem();
                // The ImageKey is the source path when Piang_method is 0, 1 or 2, or when
                // engine_loading_result is not 2; otherwise it is the page Guid, while the loop
                // above only adds images under source paths.
                if (_lorlaLor.Project.MakeSummary. Piang_method == 0 || _lorlaLor.Project.MakeSummary.Piang_method == 1 || _lorlaLor.Project.MakeSummary.Piang_method == 2||Main_new.engine_loading_result!=2)
                {
                    item.ImageKey = photoPage.PhotoSourceNativePath;
                } 
                else 
                {
                    item.ImageKey = photoPage.pPageObject.Guid;
                }

                // Labels keep at most 14 characters: a 15- or 20-character name is cut to its
                // first 14.
                string path = MyFileOperator.FilterFileName(photoPage.PhotoSourceNativePath);
                if (path.Length > 14)
                {
                    path = path.Substring(0, 14);
                }
                item.Text = path;
                item.ToolTipText = MyFileOperator.ConvertFileNameDisplayKind(photoPage.PhotoSourceNativePath);

                MyView.Items.Add(item);
                //以上在添加项目后同步添加工程中的图片信息（imageList1中的Image对象）
            }

            MyView.EndUpdate();
        }

        private Image GetThumbnail(Image image)
        {
            // Always scales to 100×100 whatever the source aspect ratio.
            return image.GetThumbnailImage(100, 100, null, IntPtr.Zero);
        }
        #region 图片管理器清空被点击的图片，且清空图片本身
        public void ClearAll(List<string> NotClearNames)
        {
            // Disposes and then recursively deletes the pages, thumbnail and source folders; a
            // folder that does not exist is passed over.
            this.Dispose();
            if (Directory.Exists(AppPath_pages)) Directory.Delete(AppPath_pages, true);
            if (Directory.Exists(AppPath_ThumbImages)) Directory.Delete(AppPath_ThumbImages, true);
            if (Directory.Exists(AppPath_soucreImages)) Directory.Delete(AppPath_soucreImages, true);
        }
        #endregion
        #region 从图片管理器中移除被点击的图片，且删除被移除图片
        public void ClearSelect(List<string> NotClearNames, List<string> SelectNames)
        {
            // Every name in NotClearNames must be a dictionary key, or the indexer throws
            // KeyNotFoundException before anything is deleted. Every page not kept is deleted.
            List<PhotoPage> keptPages = new List<PhotoPage>();
            foreach (string name in NotClearNames)
            {
                keptPages.Add(pageDic[name]);
            }
            // The loop runs over a snapshot array, because Remove takes pages out of the list and
            // a foreach over pages itself would throw.
            PhotoPage[] pageArray = new PhotoPage[pages.Count];

            pages.CopyTo(pageArray);
            foreach (PhotoPage page in pageArray)
            {
                if (!keptPages.Contains(page))
                {
                    IO.MyFileOperator.DeleteFile(page.PhotoSourceNativePath);
                    IO.MyFileOperator.DeleteFile(page.PhotoThumbNativePath);
                    // Example: for source C:\a\b\x.jpg with Guid G, page_path becomes C:\a\b\G;
                    // 360 thumbnails are deleted from C:\a\b\G\ and large thumbnails from
                    // C:\a\b\G_s\. A path with no backslash makes Substring throw.
                    string page_path=page.PhotoSourceNativePath.Substring(0,page.PhotoSourceNativePath.LastIndexOf("\\"));
                    PageObject pageObject=page.pPageObject;
                    page_path+="\\"+pageObject.Guid;
                    if (pageObject.ListFor360Thumb!=null)
                    {
                        foreach (var s in pageObject.ListFor360Thumb)
                        {
                            MyFileOperator.DeleteFile(page_path+"\\"+s);
                        }
                    }
                    if (pageObject.ListForLargeThumb != null)
                    {
                        foreach (var s in pageObject.ListForLargeThumb)
                        {
                            MyFileOperator.DeleteFile(page_path+"_s\\" + s);
                        }
                    }
                    // For Piang_method 1 or 2, the two folder paths themselves are also passed to
                    // MyFileOperator.DeleteFile.
                    if (MakeSummary.Piang_method==1 || MakeSummary.Piang_method == 2)
                    {
                        MyFileOperator.DeleteFile(page_path);
                        MyFileOperator.DeleteFile(page_path + "_s");
                    }
                    // Remove then runs RemovePageImage, whose File.Exists checks skip the files
                    // already deleted above.
                    Remove(page);
                }
            }

        }
        #endregion
    }
}
