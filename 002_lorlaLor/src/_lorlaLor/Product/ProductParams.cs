/*
 * Heights of the PowerPoint window inside the program.
 */
namespace _lorlaLor.Product
{
    public class ProductParams
    {
        public static int I_PPTHEIGHT;
        public static int I_APPADJUSTHEIGHT;
        public static int I_PPTPHOTOHEIGHT;
    }
}
