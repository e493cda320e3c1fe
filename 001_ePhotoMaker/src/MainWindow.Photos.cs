/*
 * The project's photos and album pages. "Add photos…" hands the chosen files to the photo manager,
 * which makes each one a page of the project with its copies in the project's folders; the photos
 * list on the right shows them, and the remove commands take the selected, the unkept or all of
 * them away with their copies on disk. The pages list at the bottom of the centre shows the album
 * pages; its selection is the current page (SelectPage, CurrentPage), which the page editor shows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using _lorlaLor.Project;

namespace ePhotoMaker
{
    public partial class MainWindow
    {
        /// <summary>
        /// 当前工程与其相册页面
        /// </summary>
        private FlyProject project;
        /// <summary>
        /// Holds the album pages. Its PhotoBookChanged event rebuilds pagesList, so every Load or
        /// DeletePage that raises the event refreshes the bottom list.
        /// </summary>
        private PhotoBookManager photoBook;
        /// <summary>
        /// Each item's Tag is its PhotoBookPage, and its image key is the page object's Guid,
        /// looked up in photoBook.ThumbImageList.
        /// </summary>
        private ListView pagesList;

        /// <summary>
        /// The project is created before NewPhotoManager because the manager's active page takes
        /// the project's pPageSet. The book handler is attached before the first ShowProject, so
        /// the first Load already fills pagesList.
        /// </summary>
        partial void InitializePhotos()
        {
            this.project = new FlyProject();
            NewPhotoManager();
            this.photoBook = new PhotoBookManager();
            this.photoBook.PhotoBookChanged += new EventHandler(photoBook_PhotoBookChanged);
            this.photosList = new ListView();
            this.photosList.Name = "photosList";
            this.photosList.Dock = DockStyle.Fill;
            // With HideSelection off, the chosen photos stay highlighted while focus is in the
            // editor or a menu.
            this.photosList.HideSelection = false;
            this.photosList.ShowItemToolTips = true;
            this.rightPanel.Controls.Add(this.photosList);
            this.pagesList = new ListView();
            this.pagesList.Name = "pagesList";
            this.pagesList.Dock = DockStyle.Bottom;
            this.pagesList.Height = 240;
            this.pagesList.HideSelection = false;
            // Only one page can be selected, so CurrentPage can read SelectedItems[0] as the
            // single current page.
            this.pagesList.MultiSelect = false;
            this.pagesList.BackColor = System.Drawing.SystemColors.ControlDark;
            this.centerPanel.Controls.Add(this.pagesList);
            this.fileMenu.DropDownItems.Add("添加照片(&A)…", null, addPhotosMenu_Click);
            this.editMenu.DropDownItems.Add("移除选中的照片(&R)", null, (s, e) => RemovePhotos());
            this.editMenu.DropDownItems.Add("只保留选中的照片(&K)", null, (s, e) => KeepPhotos());
            this.editMenu.DropDownItems.Add("移除全部照片", null, (s, e) => RemoveAllPhotos());
            this.editMenu.DropDownItems.Add("删除当前页(&D)", null, (s, e) => DeleteCurrentPage());
        }

        /// <summary>
        /// Each page the new manager makes lands in the project's own page set. RemoveAllPhotos
        /// calls this again after emptying that set, so the new manager starts bound to the empty
        /// set.
        /// </summary>
        private void NewPhotoManager()
        {
            this.photoManager = new PhotoManager();
            this.photoManager.Owner = this;
            this.photoManager.ActivePage = new PhotoPage();
            this.photoManager.ActivePage.pPageSet = this.project.pPageSet;
        }

        private void addPhotosMenu_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                dialog.Filter = "图片文件|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
                // Cancelling the dialog adds nothing and leaves the lists as they are.
                if (dialog.ShowDialog(this) == DialogResult.OK) AddPhotos(dialog.FileNames);
            }
        }

        /// <summary>
        /// 把照片加入工程，每张照片成为一页
        /// </summary>
        public void AddPhotos(string[] files)
        {
            this.photoManager.FillPhotoManager(files, true, null);
            // The photos list and the album are both refreshed from the manager and project after
            // the fill.
            ShowProject();
        }

        public void RemovePhotos()
        {
            // SelectedPhotos maps every index before the first Remove, and photosList is only
            // rebound afterwards by ShowProject, so removals cannot shift the indices being read.
            foreach (PhotoPage page in SelectedPhotos()) this.photoManager.Remove(page);
            ShowProject();
        }

        /// <summary>
        /// 只保留选中的照片，其余的连同磁盘上的副本移除
        /// </summary>
        public void KeepPhotos()
        {
            // An empty selection gives an empty list, which is passed as both arguments of
            // ClearSelect.
            List<string> kept = SelectedPhotos().ConvertAll(page => page.PhotoSourceNativePath);
            this.photoManager.ClearSelect(kept, kept);
            ShowProject();
        }

        public void RemoveAllPhotos()
        {
            // With no photos, nothing is cleared and no new manager is made.
            if (this.photoManager.Count == 0) return;
            this.photoManager.ClearAll(new List<string>());
            this.project.pPageSet.Clear();
            // The project's page set must be cleared before this, because the new manager's active
            // page binds to that set.
            NewPhotoManager();
            ShowProject();
        }

        public void DeleteCurrentPage()
        {
            // Nothing is deleted when no page is selected.
            if (CurrentPage == null) return;
            // 页的照片副本与缩略图随页删除
            this.photoManager.FindAll(page => page.pPageObject == CurrentPage.pPageObject).ForEach(this.photoManager.Remove);
            // CurrentPage is still the same page here, because pagesList is only rebuilt when the
            // book raises PhotoBookChanged.
            this.photoBook.DeletePage(CurrentPage);
            this.photoManager.InitProjectPhotos();
            this.photoManager.BindListView(this.photosList);
        }

        private List<PhotoPage> SelectedPhotos()
        {
            List<PhotoPage> pages = new List<PhotoPage>();
            // Row index i is read as the manager's page i, which relies on photosList keeping the
            // order BindListView gave it.
            foreach (int index in this.photosList.SelectedIndices) pages.Add(this.photoManager.GetPhotoPage(index));
            return pages;
        }

        private void ShowProject()
        {
            this.photoManager.BindListView(this.photosList);
            // Loading the book raises PhotoBookChanged, which rebuilds pagesList and selects a
            // page again.
            this.photoBook.Load(this.project);
        }

        private void photoBook_PhotoBookChanged(object sender, EventArgs e)
        {
            // Captured before Items.Clear, because clearing drops the selection and CurrentPage
            // would then be null. For example, if the old current page is gone, FindIndex gives -1
            // and Math.Max turns it into 0, the first page.
            PhotoBookPage current = CurrentPage;
            this.pagesList.BeginUpdate();
            this.pagesList.Items.Clear();
            this.pagesList.LargeImageList = this.photoBook.ThumbImageList;
            foreach (PhotoBookPage page in this.photoBook)
                this.pagesList.Items.Add(new ListViewItem(page.PageName, page.pPageObject.Guid) { Tag = page });
            this.pagesList.EndUpdate();
            // 当前页仍是原来那页，它不在了时为第一页
            if (this.pagesList.Items.Count > 0)
                SelectPage(Math.Max(0, this.photoBook.FindIndex(page => current != null && page.pPageObject == current.pPageObject)));
        }

        /// <summary>
        /// 选中相册的第index页，作为当前页
        /// </summary>
        public void SelectPage(int index)
        {
            // An index outside Items throws. Clearing first leaves exactly one page selected.
            this.pagesList.SelectedIndices.Clear();
            this.pagesList.Items[index].Selected = true;
            this.pagesList.EnsureVisible(index);
        }

        /// <summary>
        /// 当前页：页面列表中选中的页，没有时为null
        /// </summary>
        public PhotoBookPage CurrentPage
        {
            // This is null until the first page is selected, and it is null for an empty book.
            get { return this.pagesList.SelectedItems.Count == 0 ? null : (PhotoBookPage)this.pagesList.SelectedItems[0].Tag; }
        }
    }
}
