using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Parts.Tests
{
    /// <summary>
    /// Runs test bodies on one dedicated STA thread with a message loop, the same for the whole
    /// run: the library's static forms belong to the thread that first touches them.
    /// </summary>
    internal static class UI
    {
        private static readonly Control Host = Start();

        private static Control Start()
        {
            Control host = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                host = new Control();
                host.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            return host;
        }

        public static void Run(Action body)
        {
            Exception failure = null;
            Host.Invoke((MethodInvoker)delegate
            {
                try { body(); }
                catch (Exception ex) { failure = ex; }
            });
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        /// <summary>
        /// Pumps messages on the UI thread until done() or the timeout.
        /// </summary>
        public static void PumpUntil(Func<bool> done, int timeoutMs = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
