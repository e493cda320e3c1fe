/*
 * The state of a template set that a page image is rendered onto: the page size, the page colour
 * and the tone of the photos.
 */
using System.Drawing;

namespace _lorlaLor.Builder
{
    public class TemplateSetState
    {
        /// <summary>
        /// 页面大小，默认为800×1000的相片页
        /// </summary>
        public Size PageSize { get; } = new Size(800, 1000);

        /// <summary>
        /// 页面底色
        /// </summary>
        public Color BackColor { get; } = Color.White;

        /// <summary>
        /// 照片色调：黑白，或怀旧的棕褐色
        /// </summary>
        public bool Grayscale { get; set; }
        public bool Sepia { get; set; }

        /// <summary>
        /// 页面预览图的大小：宽ThumbSizeWide，高按页面比例
        /// </summary>
        public Size PreviewSize
        {
            get { return new Size(ThumbnailHelper.ThumbSizeWide, ThumbnailHelper.ThumbSizeWide * PageSize.Height / PageSize.Width); }
        }
    }
}
