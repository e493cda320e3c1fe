using System;
using System.Reflection;
using System.Threading;

namespace ePhotoMaker.Tests
{
    /// <summary>
    /// Runs a test body on a single-threaded-apartment thread, as Windows Forms needs, and rethrows
    /// what it throws; reaches the window's own fields and the hidden methods that a control or
    /// the window runs on an input.
    /// </summary>
    public static class Ui
    {
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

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

        /// <summary>The value of a private field of owner.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Hidden).GetValue(owner);
        }

        /// <summary>Calls a private or protected method of owner, such as a control's OnClick.</summary>
        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, Hidden).Invoke(owner, args);
        }
    }
}
