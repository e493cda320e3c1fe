/*
 * Groups image-to-image operations on an instance class: grayscale, sepia, background creation,
 * rendering onto a template set state with a page sequence number, and preview. Each method
 * declares a result variable set to null and returns it without assigning anything else, so every
 * call currently yields null whatever it is given. Callers must therefore handle a null image, and
 * the arguments, including the template set state and pageSeq, have no effect on the result.
 */
using System.Drawing;


namespace ImageFilters
{
    class ImageEffects
    {
        #region
        
        //Instance members

        public Image ToGrayscale(Image image)
        {
            Image newImage = null;

            return newImage;
        }

        public Image ToSepia(Image image)
        {
            Image newImage = null;

            return newImage;
        }

        /// <summary>
        /// Create Background of a image ,return a new image with the background
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public Image CreateBackground(Image image)
        {
            Image newImage = null;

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
            Bitmap newImage = null;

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
            Image newImage = null;

            return newImage;
        }
        #endregion
    }
}
