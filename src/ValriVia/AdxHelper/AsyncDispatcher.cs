using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.AdxHelper
{
    /// <summary>
    /// Runs callbacks later on the UI thread: each posted callback runs once, about the given
    /// number of milliseconds on, from the thread's message loop. Nothing runs after Dispose.
    /// </summary>
    [ComVisible(false)]
    public class AsyncDispatcher : IDisposable
    {
        private readonly List<Timer> pending = new List<Timer>();
        private bool disposed;

        /// <summary>
        /// Posts a callback with its parameter; the name labels the call in a debugger.
        /// </summary>
        public void PostCallback(string name, Action<object> callback, object param, int delayMs)
        {
            if (disposed)
                return;
            var timer = new Timer();
            timer.Tag = name;
            timer.Interval = Math.Max(1, delayMs);
            timer.Tick += delegate
            {
                timer.Stop();
                pending.Remove(timer);
                timer.Dispose();
                if (!disposed)
                    callback(param);
            };
            pending.Add(timer);
            timer.Start();
        }

        public void Dispose()
        {
            disposed = true;
            foreach (Timer timer in pending)
            {
                timer.Stop();
                timer.Dispose();
            }
            pending.Clear();
        }
    }
}
