/*
 * Heights of the PowerPoint window inside the program, in pixels: the full height while two pages
 * are edited (less the adjustment for the window's own bars), and the height left to it while the
 * photos are shown below it.
 */
namespace _lorlaLor.Product
{
    public class ProductParams
    {
        public static int I_PPTHEIGHT = 688;
        public static int I_APPADJUSTHEIGHT = 24;
        public static int I_PPTPHOTOHEIGHT = 480;
    }
}
