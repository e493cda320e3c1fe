/*
 * Receives the index that a release has reached.
 */
namespace _lorlaLor.Project
{
    public class ProductReleaseIndex
    {
        /// <summary>
        /// 发布已经到达的序号
        /// </summary>
        public int ReleaseIndex { get; private set; }

        public void SetReleaseIndex(int index)
        {
            ReleaseIndex = index;
        }
    }
}
