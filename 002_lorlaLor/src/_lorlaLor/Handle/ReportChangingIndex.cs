/*
 * Reports the index a long piece of work has reached.
 */
namespace _lorlaLor.Handle
{
    public delegate void ReportChangingIndex(int index);
}
