/*
 * Static helpers for image proportions, fitted image sizes and image data read from template XML.
 * The XML helpers parse the text through DocBySring and query template/page/image nodes, reading
 * their imgsize and imgpgname attributes. The size helpers fit tall images into an 800×1000 box
 * and return Size(0, 0) when no resize applies. GetDefaultProportionIndex chooses an index into
 * PhotoManager.HWProportionGap from an image's width/height ratio.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using _fenmeVikDB.DAL;
using _lorlaLor.Project;
using System.Xml;
using System.Drawing;
namespace _lorlaLor.Builder
{
    /// <summary>
    /// 写缩略图/底图需要的方法类
    /// </summary>
    public partial class ThumbnailHelper
    {
        #region UI、底图、缩略图entrance

        public const int ThumbSizeWide = 155;
        public const int PhotoPageWide = 125;
        public const int ThumbBackWide = 15;
        public const int PhotoBackWide = 10;
        #endregion
        /// <summary>
        /// 要算出ImageSize-by-real CheckImage scope
        /// </summary>
        public static float GetHmProportion(string imagefilepath, ref Size ImageSize)
        {
            // Image.FromFile keeps the file locked until the image is disposed, so the image is
            // released as soon as its size is read.
            Image Myimage = Image.FromFile(imagefilepath);
            float cProp = GetHmProportion(Myimage, ref ImageSize);
            Myimage.Dispose();
            return cProp;
        }
        public static float GetHmProportion(Image Myimage, ref Size ImageSize)
        {
            ImageSize = Myimage.Size;
            // The result is width divided by height; for example 600×800 gives 0.75. The float
            // division gives infinity rather than an exception when the height is 0.
            return ((float)ImageSize.Width) / Myimage.Size.Height;
        }
        public static int GetDefaultProportionIndex(PhotoManager Mymanager, float Hwprop,int mixusingcout)
        {
            // cnt counts the gaps visited, and --cnt turns it into the zero-based index where the
            // scan stopped, or the last index if it never stopped; an empty list returns -1.
            int cnt = 0;
            // There are three bands, up to 0.75, below 1.5, and 1.5 or more. Each scan stops at
            // the first gap that meets its band's test, or once cnt-1 reaches mixusingcout.
            if (Hwprop <= 0.75)//意味著是預想的豎扁的*3
            {
                foreach (float d in Mymanager.HWProportionGap)
                {
                    cnt++;
                    // The threshold is 0.75×0.92 = 0.69. With gaps [1.2, 0.8, 0.6] and
                    // mixusingcout 5, the scan stops on 0.6 with cnt 3 and returns 2; with
                    // mixusingcout 0 it stops on the first gap and returns 0.
                    if (d <= 0.75*0.92f)
                        break;
                    else
                        if ((cnt - 1) >= mixusingcout)
                            break;
                }
            }
            else
                if (Hwprop <1.5)
                {
                    foreach (float d in Mymanager.HWProportionGap)
                    {
                        cnt++;
                        // In the middle band the scan stops at the first gap above Hwprop×0.92;
                        // for Hwprop 1.0 that is the first gap above 0.92.
                        if (d > Hwprop * 0.92f)
                            break;
                        else
                            if ((cnt - 1) >= mixusingcout)
                                break;
                    }
                }
                else
                {//Hwprop >=1.5
                    foreach (float d in Mymanager.HWProportionGap)
                    {
                        cnt++;
                        // In the wide band the scan stops at the first gap of 1.5 or less.
                        if (d <= 1.5f)
                            break;
                        else
                            if ((cnt - 1) >= mixusingcout)
                                break;
                    }
                }
            return --cnt;
        }
        /// <summary>
        /// 返回模板XML的Images的Proportions-HW
        /// </summary>
        public static List<float> GetXmlImageObjects(string xmlstr)
        {
            List<float> prop = new List<float>();
            XmlElement docEle = DocBySring(xmlstr);
            if (docEle != null)
            {
                if (docEle.SelectNodes(@"template/page/image") != null)
                {
                    foreach (XmlNode xe in docEle.SelectNodes(@"template/page/image"))
                    {
                        // Chkformat turns the imgsize attribute into a Size; a missing attribute
                        // throws. A ratio of 0 (zero width) is skipped, and a parsed 300×400 adds
                        // 0.75.
                        Size pageSize = Chkformat(xe.Attributes["imgsize"].Value);
                        float dimg = pageSize.Width / (float)pageSize.Height;
                        if (dimg != 0)
                            prop.Add(dimg);
                    }
                }
            }
            return prop;
        }
        /// <summary>
        /// 返回模板XML中各圖片的頁名
        /// </summary>
        public static string[] GetXmlImagePageNames(string xmlstr)
        {
            XmlElement docEle = DocBySring(xmlstr);
            if (docEle != null)
            {
                if (docEle.SelectNodes(@"template/page/image") != null)
                {
                    // The array is sized by the node count, so each slot receives the imgpgname of
                    // one image, in document order.
                    string[] imgows = new string[docEle.SelectNodes(@"template/page/image").Count];
                    int j = 0;
                    foreach (XmlNode xe in docEle.SelectNodes(@"template/page/image"))
                    {
                        imgows[j++] = xe.Attributes["imgpgname"].Value;
                    }
                    return imgows;
                }
                return null;
            }
            else
                return null;
        }

        /// <summary>
        /// 返回模本定義的圖片數量
        /// </summary>
        public static int GetXmlImageCount(string xmlstr)
        {
            XmlElement docEle = DocBySring(xmlstr);
            // -1 signals XML that DocBySring could not turn into an element, which callers can
            // tell apart from 0 images.
            return docEle != null ? docEle.SelectNodes(@"template/page/image").Count : -1;
        }
        /// <summary>
        ///根據XML的幀數來定義FrameKey
        /// </summary>
        public static string[] GetXmlElements(string xmlstr)
        {
            XmlElement docEle = DocBySring(xmlstr);
            if (docEle != null)
            {
                // The path begins with '/', so it is evaluated from the document root whatever
                // docEle is, and the root must be named element.
                if (docEle.SelectNodes(@"/element//data//mybehavior") != null)
                {
                    string[] strs = new string[docEle.SelectNodes(@"/element//data//mybehavior").Count];
                    int j = 0;
                    foreach (XmlNode xe in docEle.SelectNodes(@"/element//data//mybehavior"))
                        strs[j++] = xe.InnerText;
                    return strs;
                }
                else
                    return null;
            }
            else
                return null;
        }
        public static Size GetFillImageSize(Size ImageSize)
        {
            // A ratio above 0.8 is wider than 800:1000 and returns (0, 0), meaning no resize; only
            // taller images go on to scaling.
            if ((float)ImageSize.Width / ImageSize.Height > 0.8)
            {//比例值大於800X1000的比例值
                return new Size(0, 0);
            }

            if (ImageSize.Height > 1000)
            {
                // Integer arithmetic truncates: 900×1500 gives 900×1000/1500 = 600, so the result
                // is 600×1000.
                int imgw1000 = ImageSize.Width * 1000 / ImageSize.Height;
                return new Size(imgw1000, 1000);
            }
            else if (ImageSize.Width > 800)
            {//0.8= 800/1000;
                //只要一邊大於PHOTO的長、寬，就都需要作JUSTICE
                int imgh800 = ImageSize.Height * 800 / ImageSize.Width;
                return new Size(800, imgh800);
            }
            else
            {
                return new Size(0, 0);
            }
           
        }

        /// <summary>
        /// Uses the same rules and results as GetFillImageSize.
        /// </summary>
        public static Size GetFillPhotoImageSize(Size ImageSize)
        {
            if ((float)ImageSize.Width / ImageSize.Height > 0.8)
            {//比例值大於800X1000的比例值
                return new Size(0, 0);
            }
            if (ImageSize.Height > 1000)
            {
                int imgw1000 = ImageSize.Width * 1000 / ImageSize.Height;
                return new Size(imgw1000, 1000);
            }
            else if (ImageSize.Width > 800)
            {
                int imgh800 = ImageSize.Height * 800 / ImageSize.Width;
                return new Size(800, imgh800);
            }
            else 
            {
                return new Size(0, 0);
            }
            
        }
        /// <summary>
        /// 按800X1000的範圍計算縮略圖的大小；
        /// 不需要縮放時返回Size(0, 0)
        /// </summary>
        public static Size GetThumbnailImageSize(Image ShowImage)
        {
            // For example, 700×1400 gives 700×1000/1400 = 500, so 500×1000, while 700×900 needs no
            // resize and gives (0, 0).
            if ((float)ShowImage.Width / ShowImage.Height > 0.8)
            {//比例值大於800X1000的比例值
                return new Size(0, 0);
            }
            else if (ShowImage.Height >= ShowImage.Width)
            {
                if (ShowImage.Height > 1000)
                {
                    int imgw1000 = ShowImage.Width * 1000 / ShowImage.Height;
                    return new Size(imgw1000, 1000);
                }
                return new Size(0, 0);
            }
            else
            {
                if (ShowImage.Width > 800)
                {
                    int imgh800 = ShowImage.Height * 800 / ShowImage.Width;
                    return new Size(800, imgh800);
                }
                return new Size(0, 0);
            }
        }
        /// <summary>
        /// 为检测相册内照片大小是否定制过
        /// </summary>
        /// <returns></returns>
        public static Size GetPhotoPageThumbSize(Image ShowImage)
        {
            // Applies the same rules as GetThumbnailImageSize.
            if ((float)ShowImage.Width / ShowImage.Height > 0.8)
            {//比例值大於800X1000的比例值
                return new Size(0, 0);
            }
            if (ShowImage.Height >= ShowImage.Width)
            {
                if (ShowImage.Height > 1000)
                {
                    int imgw1000 = ShowImage.Width * 1000 / ShowImage.Height;
                    return new Size(imgw1000, 1000);
                }
                return new Size(0, 0);
            }
            else
            {
                if (ShowImage.Width > 800)
                {
                    int imgh800 = ShowImage.Height * 800 / ShowImage.Width;
                    return new Size(800, imgh800);
                }
                return new Size(0, 0);
            }
        }

        public static bool IsElementIn(string element_id)
        {
            // True when the element is installed, that is, TBLELEMENT has a row with this id.
            TBLELEMENT_BLL elements = new TBLELEMENT_BLL();
            elements.GetListByFields(new string[] { "ElementID" }, new string[] { element_id });
            return elements.Rows.Count > 0;
        }
    }
}
