/*
 * The kind of page a page's layout XML describes, in album order.
 */
namespace _lorlaLor.Project
{
    public enum XMLType
    {
        Cover,
        Page,
        BackCover
    }
}
