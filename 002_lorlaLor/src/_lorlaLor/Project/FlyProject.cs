/*
 * A photo-book project: its pages, held by MyPager and pPageSet.
 */
using System;
using System.Collections.Generic;

namespace _lorlaLor.Project
{
    public class FlyProject
    {
        private Pager myPager = new Pager();
        private List<PageObject> pageSet = new List<PageObject>();

        public Pager MyPager
        {
            get { return myPager; }
        }

        public List<PageObject> pPageSet
        {
            get { return pageSet; }
        }

        public void LoadForTemplateSet()
        {
            throw new NotImplementedException();
        }

        public static void CopyTemplateFiles(string templateName, string path)
        {
            throw new NotImplementedException();
        }
    }
}
