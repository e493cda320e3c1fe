/*
 * Fills a presentation made from a PowerPoint template with the album's pages.
 */
using Microsoft.Office.Interop.PowerPoint;
using _lorlaLor.Project;

namespace _lorlaLor.Product
{
    public class CreatePptFromTemplate
    {
        public static _Presentation CreatePPT(PhotoBookPage[] pages, ref _Presentation presentation, GetImage getImage)
        {
            throw new System.NotImplementedException();
        }
    }
}
