/*
 * Receives the index that a release has reached.
 */
namespace _lorlaLor.Project
{
    public class ProductReleaseIndex
    {
        public void SetReleaseIndex(int index)
        {
            throw new System.NotImplementedException();
        }
    }
}
