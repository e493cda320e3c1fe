/*
 * The column by which the template-set list is sorted.
 */
namespace _lorlaLor.Project
{
    public enum SetSortState
    {
        BackRawState,
        AsName,
        AsSetTime,
        AsCount,
        AsPath,
        AsTexts
    }
}
