/*
 * Reports the progress of a piece of work: its start, its items, the index reached and its end.
 */
namespace _lorlaLor.Product
{
    public class IWorkerReport
    {
        public delegate void SatteEventHandler(int index);

        public event SatteEventHandler OnReleaseIndex;

        public int OnProduceItems { get; set; }

        public void BeginWork()
        {
            throw new System.NotImplementedException();
        }

        public void EndWork()
        {
            throw new System.NotImplementedException();
        }
    }
}
