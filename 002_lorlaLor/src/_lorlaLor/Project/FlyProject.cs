/*
 * A photo-book project: its pages, held by MyPager and pPageSet. Each page is made from one of the
 * project's photos; its files lie in the project's folders (AppInfo.AppPath_*).
 */
using System.Collections.Generic;
using System.IO;

namespace _lorlaLor.Project
{
    public class FlyProject
    {
        private List<PageObject> pageSet = new List<PageObject>();
        private Pager myPager;

        public FlyProject()
        {
            myPager = new Pager(pageSet);
        }

        public Pager MyPager
        {
            get { return myPager; }
        }

        public List<PageObject> pPageSet
        {
            get { return pageSet; }
        }

        /// <summary>
        /// 为制作模板套载入各页：照片存入页面文件夹，绘出并存下各页的图像与版面
        /// </summary>
        public void LoadForTemplateSet()
        {
            using (PhotoBookManager book = new PhotoBookManager())
                book.Load(this);
        }

        /// <summary>
        /// 把程序带的PowerPoint模板templateName.pptx写到path文件夹；程序不带这个模板时什么也不写
        /// </summary>
        public static void CopyTemplateFiles(string templateName, string path)
        {
            using (Stream template = typeof(FlyProject).Assembly.GetManifestResourceStream("_lorlaLor.Properties.Resources." + templateName + ".pptx"))
            {
                if (template == null)
                    return;
                using (FileStream file = File.Create(path + templateName + ".pptx"))
                    template.CopyTo(file);
            }
        }
    }
}
