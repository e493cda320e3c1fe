/*
 * The surface a page is drawn on and its selection tracked on.
 */
using System.Windows.Forms;

namespace ePhotoMaker
{
    public class Canvas : PictureBox
    {
    }
}
