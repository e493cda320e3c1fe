/*
 * Stand-in for PowerPoint's _Presentation: slides of pictures that can be saved. SaveAs hands the
 * work to served packages: PDFsharp draws each slide on a PDF page of the slide size, and the Open
 * XML SDK appends the slides to a copy of the .pptx the presentation was opened from.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using P = DocumentFormat.OpenXml.Presentation;
using D = DocumentFormat.OpenXml.Drawing;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class _Presentation
    {
        private const int EmuPerPoint = 12700;
        private Slides slides = new Slides();
        private PageSetup pageSetup = new PageSetup();
        private string templateFile;

        public _Presentation(string fileName)
        {
            templateFile = fileName;
            if (fileName == null)
                return;
            // Only the slide size is read from the file; its slides are not loaded into Slides,
            // unlike PowerPoint, which opens them.
            using (PresentationDocument doc = PresentationDocument.Open(fileName, false))
            {
                P.SlideSize size = doc.PresentationPart.Presentation.SlideSize;
                pageSetup.SlideWidth = (float)size.Cx.Value / EmuPerPoint;
                pageSetup.SlideHeight = (float)size.Cy.Value / EmuPerPoint;
            }
        }

        public Slides Slides
        {
            get { return slides; }
        }

        public PageSetup PageSetup
        {
            get { return pageSetup; }
        }

        /// <summary>
        /// Every format but PDF is written as .pptx, and EmbedTrueTypeFonts is ignored; PowerPoint
        /// writes the format asked for.
        /// </summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            if (FileFormat == PpSaveAsFileType.ppSaveAsPDF)
                SavePdf(FileName);
            else
                SavePptx(FileName);
        }

        /// <summary>
        /// Does nothing, unlike PowerPoint, which closes the presentation.
        /// </summary>
        public void Close()
        {
        }

        /// <summary>
        /// Each picture is read from its file only now, at save time, so a file deleted after
        /// AddPicture makes SaveAs fail, whereas PowerPoint embeds the picture when it is added.
        /// </summary>
        private void SavePdf(string fileName)
        {
            using (PdfDocument pdf = new PdfDocument())
            {
                foreach (Slide slide in slides)
                {
                    PdfPage page = pdf.AddPage();
                    page.Width = XUnit.FromPoint(pageSetup.SlideWidth);
                    page.Height = XUnit.FromPoint(pageSetup.SlideHeight);
                    using (XGraphics g = XGraphics.FromPdfPage(page))
                    {
                        foreach (Shape shape in slide.Shapes)
                        {
                            using (XImage image = XImage.FromFile(shape.FileName))
                                g.DrawImage(image, shape.Left, shape.Top, shape.Width, shape.Height);
                        }
                    }
                }
                pdf.Save(fileName);
            }
        }

        private void SavePptx(string fileName)
        {
            if (templateFile == null)
                throw new InvalidOperationException("Only a presentation opened from a .pptx file can be saved as one.");
            File.Copy(templateFile, fileName, true);
            using (PresentationDocument doc = PresentationDocument.Open(fileName, true))
            {
                PresentationPart part = doc.PresentationPart;
                P.Presentation presentation = part.Presentation;
                presentation.SlideSize.Cx = (int)(pageSetup.SlideWidth * EmuPerPoint);
                presentation.SlideSize.Cy = (int)(pageSetup.SlideHeight * EmuPerPoint);
                if (presentation.SlideIdList == null)
                    presentation.InsertAfter(new P.SlideIdList(), presentation.SlideMasterIdList);
                SlideLayoutPart layout = part.SlideMasterParts.First().SlideLayoutParts.First();
                uint id = presentation.SlideIdList.Elements<P.SlideId>().Select(s => s.Id.Value).DefaultIfEmpty(255U).Max();
                foreach (Slide slide in slides)
                {
                    SlidePart slidePart = part.AddNewPart<SlidePart>();
                    slidePart.AddPart(layout);
                    P.ShapeTree tree = NewShapeTree();
                    uint shapeId = 2;
                    foreach (Shape shape in slide.Shapes)
                    {
                        ImagePart imagePart = slidePart.AddImagePart(ImagePartType.Png);
                        using (MemoryStream png = new MemoryStream())
                        {
                            using (System.Drawing.Image image = System.Drawing.Image.FromFile(shape.FileName))
                                image.Save(png, ImageFormat.Png);
                            png.Position = 0;
                            imagePart.FeedData(png);
                        }
                        tree.Append(new P.Picture(
                            new P.NonVisualPictureProperties(new P.NonVisualDrawingProperties { Id = shapeId, Name = "Picture " + shapeId++ }, new P.NonVisualPictureDrawingProperties(new D.PictureLocks { NoChangeAspect = true }), new P.ApplicationNonVisualDrawingProperties()),
                            new P.BlipFill(new D.Blip { Embed = slidePart.GetIdOfPart(imagePart) }, new D.Stretch(new D.FillRectangle())),
                            new P.ShapeProperties(new D.Transform2D(new D.Offset { X = (long)(shape.Left * EmuPerPoint), Y = (long)(shape.Top * EmuPerPoint) }, new D.Extents { Cx = (long)(shape.Width * EmuPerPoint), Cy = (long)(shape.Height * EmuPerPoint) }), new D.PresetGeometry(new D.AdjustValueList()) { Preset = D.ShapeTypeValues.Rectangle })));
                    }
                    slidePart.Slide = new P.Slide(new P.CommonSlideData(tree), new P.ColorMapOverride(new D.MasterColorMapping()));
                    presentation.SlideIdList.Append(new P.SlideId { Id = ++id, RelationshipId = part.GetIdOfPart(slidePart) });
                }
                presentation.Save();
            }
        }

        private static P.ShapeTree NewShapeTree()
        {
            return new P.ShapeTree(
                new P.NonVisualGroupShapeProperties(new P.NonVisualDrawingProperties { Id = 1U, Name = "" }, new P.NonVisualGroupShapeDrawingProperties(), new P.ApplicationNonVisualDrawingProperties()),
                new P.GroupShapeProperties(new D.TransformGroup()));
        }
    }
}
