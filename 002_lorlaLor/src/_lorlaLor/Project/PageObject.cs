/*
 * The saved form of one page: its guid, name, sequence, thumbnails and the photo objects the page
 * editor places on it.
 */
using System.Collections.Generic;

namespace _lorlaLor.Project
{
    public class PageObject
    {
        private List<object> objectsEX = new List<object>();

        public string Guid { get; set; }
        public string PageName { get; set; }
        public int PageSequenceId { get; set; }
        public List<string> ListFor360Thumb { get; set; }
        public List<string> ListForLargeThumb { get; set; }

        public List<object> objectsEX_list
        {
            get { return objectsEX; }
        }
    }
}
