/*
 * Where a page's photo is placed on a slide.
 */
namespace _lorlaLor.Product
{
    public enum PhotoFix
    {
        Center,
        Left
    }
}
