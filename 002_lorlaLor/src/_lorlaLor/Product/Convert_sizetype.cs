/*
 * The size type of a product's slides.
 */
namespace _lorlaLor.Product
{
    public enum Convert_sizetype
    {
        A4,
        Square
    }
}
