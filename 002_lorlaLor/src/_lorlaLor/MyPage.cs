/*
 * One page of a project: its page file, its image and the source images of its background and
 * foreground.
 */
namespace _lorlaLor
{
    public class MyPage
    {
        public string PageName { get; set; }
        public string Pagepath { get; set; }
        public string imgdir { get; set; }
        public string imgfilename { get; set; }
        public _lorlaLor.Product.PhotoFix pyfix { get; set; }
        public string PageBg_LargeSourceNativePath { get; set; }
        public string PageFg_MiddleSourceNativePath { get; set; }
        public string TemplateObjectIdForTempSetDetail { get; set; }
    }
}
