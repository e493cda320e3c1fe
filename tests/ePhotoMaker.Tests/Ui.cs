using System;
using System.Threading;

namespace ePhotoMaker.Tests
{
    /// <summary>
    /// Runs a test body on a single-threaded-apartment thread, as Windows Forms needs, and rethrows
    /// what it throws.
    /// </summary>
    public static class Ui
    {
        public static void Run(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                throw new Exception("UI thread failed", error);
        }
    }
}
