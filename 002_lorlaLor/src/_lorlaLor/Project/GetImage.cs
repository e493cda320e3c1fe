/*
 * Gives the image of an album page.
 */
using System.Drawing;

namespace _lorlaLor.Project
{
    public delegate Image GetImage(PhotoBookPage page);
}
