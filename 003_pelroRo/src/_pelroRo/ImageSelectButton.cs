/*
 * A Label that holds a checked flag and two image properties. A click toggles the flag.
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
            this.BackImage = BackImage;
            this.FontImage = FontImage;
            this.Text = buttonText;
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
        /// 单击时切换选中状态
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            Check = !Check;
            base.OnClick(e);
        }
    }
}
