/*
 * The pages that a template is applied to, in order.
 */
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

        /// <summary>
        /// Removes the page at this place, when there is one, with its editor.
        /// </summary>
        public void delPage(int index)
        {
            if (index < Count)
            {
                this[index].PhotoEC_Control.Dispose();
                RemoveAt(index);
            }
        }
    }
}
