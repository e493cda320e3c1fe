/*
 * A Label that holds a checked flag and two image properties. The image constructor ignores its
 * arguments, so the images must be set through the properties.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace _pelroRo
{
    public class ImageSelectButton : Label
    {
        private bool Check;

        /// <summary>
        /// 构造方法
        /// </summary>
        public ImageSelectButton()
        {

        }
        /// <summary>
        /// 重载构造方法
        /// </summary>
        /// <param name="BackImage">背景色</param>
        /// <param name="FontImage">文字</param>
        /// <param name="buttonText">按钮上数据</param>
        public ImageSelectButton(Image BackImage,Image FontImage,string buttonText)
        {
        }

        /// <summary>
        /// 获取标签的状态！
        /// </summary>
        public bool IsChecked
        {
            get { return Check; }
            set { Check = value; }
        }
        /// <summary>
        /// 文字图片
        /// </summary>
        public Image FontImage
        {
            get;
            set;
        }
        /// <summary>
        /// 背景图片
        /// </summary>
        public Image BackImage
        {
            get;
            set;
        }

        /// <summary>
        /// The override does not call the base method, so Click subscribers are never notified.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
        }
    }
}
