/*
 * Groups image-to-image operations on an instance class: grayscale, sepia, background creation,
 * rendering onto a template set state, and preview. Each returns a new image and leaves the one it
 * is given untouched. pageSeq, the page's place in the template set, does not change the result.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using _lorlaLor.Builder;


namespace ImageFilters
{
    class ImageEffects
    {
        #region
        
        //Instance members

        public Image ToGrayscale(Image image)
        {
            return DrawWithMatrix(image, new float[][] {
                new float[] { 0.299f, 0.299f, 0.299f, 0, 0 },
                new float[] { 0.587f, 0.587f, 0.587f, 0, 0 },
                new float[] { 0.114f, 0.114f, 0.114f, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { 0, 0, 0, 0, 1 } });
        }

        public Image ToSepia(Image image)
        {
            return DrawWithMatrix(image, new float[][] {
                new float[] { 0.393f, 0.349f, 0.272f, 0, 0 },
                new float[] { 0.769f, 0.686f, 0.534f, 0, 0 },
                new float[] { 0.189f, 0.168f, 0.131f, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { 0, 0, 0, 0, 1 } });
        }

        /// <summary>
        /// 以颜色矩阵重绘图像
        /// </summary>
        private static Bitmap DrawWithMatrix(Image image, float[][] matrix)
        {
            Bitmap newImage = new Bitmap(image.Width, image.Height);
            using (Graphics g = Graphics.FromImage(newImage))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(new ColorMatrix(matrix));
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            return newImage;
        }

        /// <summary>
        /// Create Background of a image ,return a new image with the background
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public Image CreateBackground(Image image)
        {
            // 四周加上PhotoBackWide宽的白色底边
            int back = ThumbnailHelper.PhotoBackWide;
            Image newImage = new Bitmap(image.Width + 2 * back, image.Height + 2 * back);
            using (Graphics g = Graphics.FromImage(newImage))
            {
                g.Clear(Color.White);
                g.DrawImage(image, back, back, image.Width, image.Height);
            }
            return newImage;
        }


        /// <summary>
        /// Make source image(image) to template,return 绘制好模板的预览图像
        /// </summary>
        /// <param name="image"></param>
        /// <param name="tempateSetState"></param>
        /// <param name="pageSeq">用于说明图片在模板套中的排列序号，可做模板颜色设定准备</param>
        /// <returns></returns>
        public Bitmap RenderToTemplate(Image image, _lorlaLor.Builder.TemplateSetState tempateSetState, int pageSeq)
        {
            // 照片按比例缩放，调好色调、加上底边，居中放在页面上，四周至少留两个底边宽
            Size page = tempateSetState.PageSize;
            int back = ThumbnailHelper.PhotoBackWide;
            float scale = Math.Min((page.Width - 4f * back) / image.Width, (page.Height - 4f * back) / image.Height);
            Bitmap newImage = new Bitmap(page.Width, page.Height);
            using (Image fitted = new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale))))
            using (Image toned = tempateSetState.Grayscale ? ToGrayscale(fitted) : tempateSetState.Sepia ? ToSepia(fitted) : (Image)fitted.Clone())
            using (Image framed = CreateBackground(toned))
            using (Graphics g = Graphics.FromImage(newImage))
            {
                g.Clear(tempateSetState.BackColor);
                g.DrawImage(framed, (page.Width - framed.Width) / 2, (page.Height - framed.Height) / 2, framed.Width, framed.Height);
            }
            return newImage;
        }

        /// <summary>
        /// Create a preview image
        /// </summary>
        /// <param name="image"></param>
        /// <param name="tempateSetState"></param>
        /// <returns></returns>
        public Image Preview(Image image, _lorlaLor.Builder.TemplateSetState tempateSetState)
        {
            // 缩成模板套页面的预览大小
            return new Bitmap(image, tempateSetState.PreviewSize);
        }
        #endregion
    }
}
