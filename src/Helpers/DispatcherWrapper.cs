/*
 * Wraps a WPF Dispatcher behind IDispatcher so callers can run actions on the dispatcher's thread,
 * either waiting with Invoke or queued with BeginInvoke; one shared instance is created lazily
 * under a lock.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace BrilaRa.Helpers
{
    public class DispatcherWrapper : IDispatcher
    {
        private static DispatcherWrapper _instance;
        private static readonly object SyncLock = new object();
        private readonly Dispatcher _dispatcher;

        public static IDispatcher Instance
        {
            get
            {
                lock (SyncLock)
                {
                    if (_instance == null)
                    {
                        _instance = new DispatcherWrapper();
                    }
                }
                return _instance;
            }
        }

        public DispatcherWrapper()
        {
            // Without a WPF Application this takes the dispatcher of the constructing thread, so
            // the first thread to read Instance decides where every later action runs.
            _dispatcher = (Application.Current != null) ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher;
        }
        public void Invoke(Action action)
        {
            _dispatcher.Invoke(action);
        }

        public void BeginInvoke(Action action)
        {
            _dispatcher.BeginInvoke(action);
        }
    }
}
