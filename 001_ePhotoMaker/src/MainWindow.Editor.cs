/*
 * The page editor area of the main window: the editor of the current album page fills the centre,
 * each page having its own editor, which starts with the page's photo; what the editor does to the
 * page is drawn onto the album page as its image and saved with its layout. Double-clicking a
 * template lays the selected photos into the current page in place of its own; pages are added,
 * after it, to the album for the photos the template cannot hold; a template whose XML is not well
 * formed leaves the page as it was. Edit › 撤销 and 重做 step the current page's layout history back
 * and forth. The tools menu opens the editor preview window (FormTest) and the editor test window
 * (FormTest2).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using _lorlaLor;
using _lorlaLor.Builder;
using _lorlaLor.IO;
using _lorlaLor.Project;
using ImageFilters;

namespace ePhotoMaker
{
    public partial class MainWindow
    {
        /// <summary>
        /// 页面编辑器正在编辑的页（套用模板的页之一）
        /// </summary>
        private PhotoPage editorPage;
        /// <summary>
        /// 相册各页的编辑器，以页的PageObject相认
        /// </summary>
        private List<PhotoPage> pageEditors = new List<PhotoPage>();
        /// <summary>
        /// Set only while the template builder runs (try/finally, below). While it is true,
        /// UpdateAlbumPage returns at once, so nothing is drawn or saved until the handler redraws
        /// every laid-out page in one pass at its end.
        /// </summary>
        private bool applyingTemplate;
        /// <summary>
        /// While true, UpdateAlbumPage redraws the page image but leaves page.XmlInner alone. Undo,
        /// redo and tone changes use this so their redraw writes no new layout.
        /// </summary>
        private bool keepingLayout;

        /// <summary>
        /// Starts with one blank editor page, before any album page exists. The handlers below keep
        /// the shown editor tied to the selected album page, and drop the editors of pages that
        /// leave the project.
        /// </summary>
        partial void InitializeEditor()
        {
            AddEditorPage();
            this.templatesList.DoubleClick += new EventHandler(this.templatesList_DoubleClick);
            this.pagesList.SelectedIndexChanged += delegate
            {
                // PageEditor builds an editor the first time a page is reached, so the first
                // selection of a page creates its editor. Later selections only swap which editor
                // is shown.
                if (CurrentPage != null && PageEditor(CurrentPage) != this.editorPage) ShowEditorPage(PageEditor(CurrentPage));
            };
            this.photoBook.PhotoBookChanged += delegate
            {
                // Editors whose page object is no longer in the project's page set are dropped,
                // and their controls are disposed. FindAll returns a separate list, which is why
                // pageEditors can be changed inside this loop.
                foreach (PhotoPage editor in this.pageEditors.FindAll(p => !this.project.pPageSet.Contains(p.pPageObject)))
                {
                    this.pageEditors.Remove(editor);
                    editor.PhotoEC_Control.Dispose();
                }
                // 相册空了：编辑器回到一张空白页
                if (CurrentPage == null && this.editorPage.pPageObject != null) AddEditorPage();
            };
            this.toolsMenu.DropDownItems.Add("编辑器预览(&P)", null, delegate { new FormTest().Show(this); });
            this.toolsMenu.DropDownItems.Add("编辑器测试(&T)", null, delegate { new FormTest2().Show(this); });
            ToolStripMenuItem undo = new ToolStripMenuItem("撤销(&U)", null, delegate { StepPageHistory(true); });
            ToolStripMenuItem redo = new ToolStripMenuItem("重做(&Y)", null, delegate { StepPageHistory(false); });
            // 快捷键先于加入菜单设好：Mono只在菜单项加入时登记其快捷键
            undo.ShortcutKeys = Keys.Control | Keys.Z;
            redo.ShortcutKeys = Keys.Control | Keys.Y;
            // Undo, redo and a separator take positions 0, 1 and 2, so they always head the Edit
            // menu above its existing items.
            this.editMenu.DropDownItems.Insert(0, undo);
            this.editMenu.DropDownItems.Insert(1, redo);
            this.editMenu.DropDownItems.Insert(2, new ToolStripSeparator());
        }

        private void templatesList_DoubleClick(object sender, EventArgs e)
        {
            // Without a selected template or a current album page, the double-click does nothing.
            if (this.templatesList.SelectedItems.Count == 0 || CurrentPage == null)
            {
                return;
            }
            TemplateData template = (TemplateData)this.templatesList.SelectedItems[0].Tag;
            // Photos go in as their native paths, in SelectedPhotos order. For example, a
            // selection of A, B, C becomes C, B, A after Reverse, so a builder taking from the end
            // places A first.
            ArrayList photos = new ArrayList(SelectedPhotos().ConvertAll(photo => photo.PhotoSourceNativePath));
            // 生成器从列表的末尾取照片，倒过来后照片按所选顺序入页
            photos.Reverse();
            string xml = DbTool.GetTemplateText(template.I_Template_ID.ToString());
            int imageCount = ThumbnailHelper.GetXmlImageCount(xml);
            // 模板的XML不成形（-1）：页保持原样
            if (imageCount < 0)
            {
                return;
            }
            // 模板从当前页套起：页上的照片换成所选的照片
            PhotoPage page = PageEditor(CurrentPage);
            // The current page is emptied and made the only page of PageManager, with Index 1. The
            // builder therefore lays out into it, and the search below finds any extra pages the
            // builder added in PageManager.
            page.PhotoEC_Control.PageObject.objectsEX_list.Clear();
            this.photoManager.PageManager.Clear();
            this.photoManager.PageManager.Add(page);
            page.Index = 1;
            TemplatePhotoBuilder builder = new TemplatePhotoBuilder(this.photoManager, xml, photos);
            builder.TempName = template.I_Template_ID.ToString();
            builder.TempImageCount = imageCount;
            builder.PhotoEC_Control = page.PhotoEC_Control;
            CategoryTemplateType.CategoryTemplateTypeStr = template.I_Left_Flag.ToString();
            // The finally clears the flag even when the builder throws. Without it,
            // UpdateAlbumPage would stay switched off for every later edit.
            this.applyingTemplate = true;
            try
            {
                builder.SetTempToControl();
            }
            finally
            {
                this.applyingTemplate = false;
            }
            // 为放不下的照片加的页接在当前页后，成为工程的页，以其第一张照片为页的照片
            int at = this.project.pPageSet.IndexOf(page.pPageObject);
            // Only pages without a project page object that actually hold photos count as added;
            // empty pages the builder made are left out.
            List<PhotoPage> added = this.photoManager.PageManager.FindAll(p => p.pPageObject == null && p.PhotoEC_Control.PageObject.objectsEX_list.Count > 0);
            foreach (PhotoPage addedPage in added)
            {
                addedPage.pPageSet = this.project.pPageSet;
                addedPage.PhotoSourceNativePath = ((PhotoObject)addedPage.PhotoEC_Control.PageObject.objectsEX_list[0]).FileName;
                this.project.pPageSet.Remove(addedPage.pPageObject);
                this.project.pPageSet.Insert(++at, addedPage.pPageObject);
                AddPageEditor(addedPage);
            }
            // 页上记下套用的模板：另存为模板套时，它是明细的模板对象
            foreach (PhotoPage laidOut in this.photoManager.PageManager)
            {
                // Only pages that belong to the project get the template id: the current page and
                // the added ones.
                if (laidOut.pPageObject != null)
                {
                    laidOut.pPageObject.TemplateId = builder.TempName;
                }
            }
            // Reloads the album, and rebuilds the photo list only when new pages came in.
            this.photoBook.Load(this.project);
            if (added.Count > 0)
            {
                this.photoManager.InitProjectPhotos();
                this.photoManager.BindListView(this.photosList);
            }
            // Runs after applyingTemplate is cleared, so each laid-out page gets its image and
            // layout saved exactly once.
            this.photoManager.PageManager.ForEach(UpdateAlbumPage);
        }

        /// <summary>
        /// 相册页的编辑器：第一次用到时建立，页上按比例放满这页的照片
        /// </summary>
        private PhotoPage PageEditor(PhotoBookPage page)
        {
            // Editors are matched by page-object reference, so two album pages sharing one page
            // object share one editor.
            PhotoPage editor = this.pageEditors.Find(p => p.pPageObject == page.pPageObject);
            if (editor == null)
            {
                // A new editor starts with a single photo object, the page's photo, scaled to fit.
                // selectObject(-1) leaves nothing selected.
                editor = new PhotoPage(new TemplatePhotoBuilder(this.photoManager, null, new ArrayList()));
                editor.pPageObject = page.pPageObject;
                PhotoEditorCtrl control = editor.PhotoEC_Control;
                PhotoObject photo = (PhotoObject)control.InsertObject(null, -1);
                photo.setImageFileName(page.PhotoSourceNativePath, true);
                FitPhoto(control, photo);
                photo.setImage(control);
                control.selectObject(-1);
                AddPageEditor(editor);
            }
            return editor;
        }

        /// <summary>
        /// 照片按比例放满页面，居中
        /// </summary>
        private static void FitPhoto(PhotoEditorCtrl control, PhotoObject photo)
        {
            // The smaller ratio keeps the whole photo on the page. For example, a page of 800×600
            // and a photo of 1600×800 give min(0.5, 0.75) = 0.5. The photo becomes 800×400 and
            // sits at (0, 100).
            double scale = Math.Min(control.PageSize.Width / photo.Virtarwidth, control.PageSize.Height / photo.Virtarheight);
            photo.Virtarwidth *= scale;
            photo.Virtarheight *= scale;
            photo.Location = new Point((int)(control.PageSize.Width - photo.Virtarwidth) / 2, (int)(control.PageSize.Height - photo.Virtarheight) / 2);
        }

        /// <summary>
        /// 撤销（back）或重做当前页的一步：编辑器的照片按历史中那一版的版面放好，页的图像随之重绘；这一步不入历史
        /// </summary>
        private void StepPageHistory(bool back)
        {
            PhotoBookPage page = CurrentPage;
            bool end = false;
            // With no current page, xml is null and the method returns before touching any editor.
            string xml = page == null ? null : back ? page.XmlStack.GoPrevious(ref end) : page.XmlStack.GoNext(ref end);
            // 没有这一步（HavRet）：页不变
            if (xml == null)
            {
                return;
            }
            PhotoEditorCtrl control = PageEditor(page).PhotoEC_Control;
            // Each image element is matched by its filtered file name (imgpgname) to a photo on
            // the page. Elements without a matching photo are skipped, and photos not named in the
            // XML keep their place.
            foreach (XElement image in XElement.Parse(xml).Descendants("image"))
            {
                PhotoObject box = (PhotoObject)control.PageObject.objectsEX_list.Find(o => MyFileOperator.FilterFileName(((PhotoObject)o).FileName) == (string)image.Attribute("imgpgname"));
                if (box == null)
                {
                    continue;
                }
                // imgsize and imgpos are read in the "x,y" form that UpdateAlbumPage writes;
                // Chkformat turns each into a Size.
                Size size = ThumbnailHelper.Chkformat((string)image.Attribute("imgsize"));
                box.Virtarwidth = size.Width;
                box.Virtarheight = size.Height;
                if (image.Attribute("imgpos") == null)
                {
                    // 只放一张照片的版面（页未经编辑）：照片按比例放满页
                    FitPhoto(control, box);
                }
                else
                {
                    box.Location = new Point(ThumbnailHelper.Chkformat((string)image.Attribute("imgpos")));
                }
            }
            // The page takes the restored XML through this call, not the XmlInner setter.
            // KeepingLayout then stops the redraw from replacing it with a layout rebuilt from the
            // editor.
            page.SetXmlInnerUnChangeNeedSave(xml);
            KeepingLayout(control.PhotoChanged);
        }

        /// <summary>
        /// 重绘页的图像而版面不变（撤销、重做、换色调）：UpdateAlbumPage不改页的版面，不入历史
        /// </summary>
        private void KeepingLayout(Action redraw)
        {
            // The finally resets the flag even if the redraw throws, so later edits are saved
            // again.
            this.keepingLayout = true;
            try
            {
                redraw();
            }
            finally
            {
                this.keepingLayout = false;
            }
        }

        private void AddPageEditor(PhotoPage editor)
        {
            this.pageEditors.Add(editor);
            // Every edit the editor reports redraws its album page. The delegate captures this
            // editor, so each event updates its own page.
            editor.PhotoEC_Control.OperatingOver += delegate { UpdateAlbumPage(editor); };
        }

        /// <summary>
        /// 编辑器改了页：编辑器的页绘到相册页上作为其图像，照片的位置与大小作为其版面，存下并刷新列表
        /// </summary>
        private void UpdateAlbumPage(PhotoPage editor)
        {
            // Nothing is drawn or saved when no album page carries this editor's page object, or
            // while a template is being applied.
            PhotoBookPage page = this.photoBook.Find(p => p.pPageObject == editor.pPageObject);
            if (page == null || this.applyingTemplate)
            {
                return;
            }
            PhotoEditorCtrl control = editor.PhotoEC_Control;
            XElement layout = new XElement("page");
            foreach (PhotoObject box in control.PageObject.objectsEX_list)
            {
                // Each photo is written with its size, position and filtered file name. This is
                // the form StepPageHistory reads back when matching photos.
                layout.Add(new XElement("image", new XAttribute("imgsize", box.Bounds.Width + "," + box.Bounds.Height), new XAttribute("imgpos", box.Location.X + "," + box.Location.Y), new XAttribute("imgpgname", MyFileOperator.FilterFileName(box.FileName))));
            }
            if (!this.keepingLayout)
            {
                // The saved layout has the shape layout › template(size="W,H") › page › image.
                page.XmlInner = new XElement("layout", new XElement("template", new XAttribute("size", control.PageSize.Width + "," + control.PageSize.Height), layout)).ToString();
            }
            // The thumbnail is rendered from the editor's bitmap with the album's current tone and
            // the page's sort index.
            page.PaintThumbImage = new ImageEffects().RenderToTemplate(control.m_BmpShow, this.photoBook.State, page.SortIndex);
            this.photoBook.UpdatePageImage(page);
        }

        /// <summary>
        /// Adds a blank page that has no project page object, then reports the new page count
        /// through fManager_onPageAdd.
        /// </summary>
        private void AddEditorPage()
        {
            this.photoManager.PageManager.Add(new PhotoPage(new TemplatePhotoBuilder(this.photoManager, null, new ArrayList())));
            fManager_onPageAdd(this.photoManager.PageManager.PageCount);
        }

        /// <summary>
        /// 在页面编辑器里显示这一页
        /// </summary>
        private void ShowEditorPage(PhotoPage page)
        {
            // Only one editor control sits in the centre panel at a time; the previous one is
            // deselected and taken out first.
            if (this.editorPage != null)
            {
                this.editorPage.Selected = false;
                this.centerPanel.Controls.Remove(this.editorPage.PhotoEC_Control);
            }
            this.editorPage = page;
            page.Selected = true;
            page.PhotoEC_Control.Dock = DockStyle.Fill;
            this.centerPanel.Controls.Add(page.PhotoEC_Control);
            // Docking runs in reverse z-order, so bringing the editor to the front makes it dock
            // last. It then fills only the space the page slider leaves.
            page.PhotoEC_Control.BringToFront();
        }
    }
}
