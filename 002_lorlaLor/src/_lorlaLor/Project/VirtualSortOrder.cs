/*
 * The order in which template sets are compared.
 */
namespace _lorlaLor.Project
{
    public enum VirtualSortOrder
    {
        IsNames,
        IsDates
    }
}
