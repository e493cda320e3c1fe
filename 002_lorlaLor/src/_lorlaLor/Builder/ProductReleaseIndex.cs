/*
 * The kind of product a page is converted for.
 */
namespace _lorlaLor.Builder
{
    public enum ProductReleaseIndex
    {
        HMCreateSimple
    }
}
