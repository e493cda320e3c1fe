/*
 * The pages that a template is applied to, in order.
 */
using System;
using System.Collections.Generic;

namespace _lorlaLor.Project
{
    public class PhotoPageManager : List<PhotoPage>
    {
        public int PageCount
        {
            get { return Count; }
        }

        public List<PhotoPage> Pages
        {
            get { return this; }
        }

        public void delPage(int index)
        {
            throw new NotImplementedException();
        }
    }
}
