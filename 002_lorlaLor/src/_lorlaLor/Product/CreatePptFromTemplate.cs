/*
 * Fills a presentation made from a PowerPoint template with the album's pages: each page's image,
 * saved as a PNG in the temporary folder, becomes a picture slide, fitted and centred on the slide.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using _lorlaLor.Project;

namespace _lorlaLor.Product
{
    public class CreatePptFromTemplate
    {
        public static _Presentation CreatePPT(PhotoBookPage[] pages, ref _Presentation presentation, GetImage getImage)
        {
            string dir = Path.Combine(Path.GetTempPath(), "ePhotoMaker");
            Directory.CreateDirectory(dir);
            float slideWidth = presentation.PageSetup.SlideWidth;
            float slideHeight = presentation.PageSetup.SlideHeight;
            for (int i = 0; i < pages.Length; i++)
            {
                string file = Path.Combine(dir, "ppt_" + i + ".png");
                float width, height;
                using (Image image = getImage(pages[i]))
                {
                    image.Save(file, ImageFormat.Png);
                    float scale = Math.Min(slideWidth / image.Width, slideHeight / image.Height);
                    width = image.Width * scale;
                    height = image.Height * scale;
                }
                Slide slide = presentation.Slides.Add(presentation.Slides.Count + 1, PpSlideLayout.ppLayoutBlank);
                slide.Shapes.AddPicture(file, MsoTriState.msoFalse, MsoTriState.msoTrue, (slideWidth - width) / 2, (slideHeight - height) / 2, width, height);
            }
            return presentation;
        }
    }
}
