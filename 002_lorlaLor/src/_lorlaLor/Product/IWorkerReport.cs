/*
 * Reports the progress of a piece of work: its start, its items, the index reached and its end.
 * BeginWork reports index 0, EndWork the index past the last item (OnProduceItems).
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
            Report(0);
        }

        public void EndWork()
        {
            Report(OnProduceItems);
        }

        private void Report(int index)
        {
            if (OnReleaseIndex != null)
                OnReleaseIndex(index);
        }
    }
}
