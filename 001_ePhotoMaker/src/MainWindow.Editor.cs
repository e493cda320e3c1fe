/*
 * The page editor area of the main window: the editor of the current page fills the centre;
 * double-clicking a template lays the selected photos into it (pages are added for the photos the
 * template cannot hold); the tools menu opens the editor preview window (FormTest) and the editor
 * test window (FormTest2).
 */
using System;
using System.Collections;
using System.Windows.Forms;
using _lorlaLor;
using _lorlaLor.Builder;
using _lorlaLor.Project;

namespace ePhotoMaker
{
    public partial class MainWindow
    {
        /// <summary>
        /// 页面编辑器正在编辑的页（套用模板的页之一）
        /// </summary>
        private PhotoPage editorPage;

        partial void InitializeEditor()
        {
            AddEditorPage();
            this.templatesList.DoubleClick += new EventHandler(this.templatesList_DoubleClick);
            this.toolsMenu.DropDownItems.Add("编辑器预览(&P)", null, delegate { new FormTest().Show(this); });
            this.toolsMenu.DropDownItems.Add("编辑器测试(&T)", null, delegate { new FormTest2().Show(this); });
        }

        private void templatesList_DoubleClick(object sender, EventArgs e)
        {
            if (this.templatesList.SelectedItems.Count == 0)
            {
                return;
            }
            if (!this.photoManager.PageManager.Contains(this.editorPage))
            {
                // 移除全部照片后照片管理器是新的：编辑器从新的第一页开始
                AddEditorPage();
            }
            TemplateData template = (TemplateData)this.templatesList.SelectedItems[0].Tag;
            ArrayList photos = new ArrayList();
            foreach (PhotoPage photo in SelectedPhotos())
            {
                photos.Add(photo.PhotoSourceNativePath);
            }
            // 生成器从列表的末尾取照片，倒过来后照片按所选顺序入页
            photos.Reverse();
            string xml = DbTool.GetTemplateText(template.I_Template_ID.ToString());
            TemplatePhotoBuilder builder = new TemplatePhotoBuilder(this.photoManager, xml, photos);
            builder.TempName = template.I_Template_ID.ToString();
            builder.TempImageCount = ThumbnailHelper.GetXmlImageCount(xml);
            builder.PhotoEC_Control = this.editorPage.PhotoEC_Control;
            CategoryTemplateType.CategoryTemplateTypeStr = template.I_Left_Flag.ToString();
            builder.SetTempToControl();
        }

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
            if (this.editorPage != null)
            {
                this.editorPage.Selected = false;
                this.centerPanel.Controls.Remove(this.editorPage.PhotoEC_Control);
            }
            this.editorPage = page;
            page.Selected = true;
            page.PhotoEC_Control.Dock = DockStyle.Fill;
            this.centerPanel.Controls.Add(page.PhotoEC_Control);
            page.PhotoEC_Control.BringToFront();
        }
    }
}
