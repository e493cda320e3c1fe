/*
 * The pages of a project, in order, and whether the first two are a cover. Each page is read from
 * the project's page set: its layout file, its page image and the photo it was made from lie in
 * the project's pages folder.
 */
using System.Collections.Generic;
using _lorlaLor.ProjFile;

namespace _lorlaLor.Project
{
    public class Pager
    {
        private List<PageObject> pageSet;

        public Pager(List<PageObject> PageSet)
        {
            pageSet = PageSet;
        }

        public bool IsTBCover { get; set; }

        public int pPageCount
        {
            get { return pageSet.Count; }
        }

        /// <summary>
        /// 第index页：大底图为页中的照片，中前景图为页面图像
        /// </summary>
        public MyPage GetPage(int index)
        {
            PageObject page = pageSet[index];
            return new MyPage
            {
                PageName = page.PageName,
                Pagepath = page.GetPagePath(".xml"),
                imgdir = AppInfo.AppPath_pages,
                imgfilename = page.Guid + ".jpg",
                PageBg_LargeSourceNativePath = page.GetPagePath(@"\" + page.FileName),
                PageFg_MiddleSourceNativePath = page.GetPagePath(".jpg"),
                TemplateObjectIdForTempSetDetail = page.TemplateId
            };
        }
    }
}
