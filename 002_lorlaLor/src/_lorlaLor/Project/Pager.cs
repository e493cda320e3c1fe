/*
 * The pages of a project, in order, and whether the first two are a cover.
 */
using System;

namespace _lorlaLor.Project
{
    public class Pager
    {
        public bool IsTBCover { get; set; }

        public int pPageCount
        {
            get { throw new NotImplementedException(); }
        }

        public MyPage GetPage(int index)
        {
            throw new NotImplementedException();
        }
    }
}
