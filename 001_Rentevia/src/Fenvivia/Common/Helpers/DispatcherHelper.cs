/*
 * Runs actions on the UI thread through a Dispatcher that Initialize captures once and stores in a
 * static field. Initialize must run on the UI thread before either invoke method, because both
 * read the stored Dispatcher and throw InvalidOperationException while it is null.
 * CheckBeginInvokeOnUI and InvokeOnUI both run the action inline when the caller is already on the
 * dispatcher's thread. Otherwise the first queues the action and returns at once, while the second
 * blocks until the action has finished.
 */
using System;
using System.Text;
using System.Windows.Threading;

namespace Fenvivia.Common.Helpers
{
    public static class DispatcherHelper
    {
        private static Dispatcher _uiDispatcher;

        public static Dispatcher UIDispatcher
        {
            get { return _uiDispatcher; }
        }

        private static void SetUIDispatcher(Dispatcher dispatcher)
        {
            _uiDispatcher = dispatcher;
        }

        public static void CheckBeginInvokeOnUI(Action action)
        {
            // A null action returns before the dispatcher check, so it is ignored even when
            // Initialize was never called.
            if (action == null)
            {
                return;
            }

            checkDispatcher();

            if (UIDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                // BeginInvoke queues the action and returns at once, so an exception the action
                // throws is raised on the UI thread, not to this caller.
                UIDispatcher.BeginInvoke(action);
            }
        }

        private static void checkDispatcher()
        {
            if (UIDispatcher == null)
            {
                var builder = new StringBuilder("This task is intended to run on the UIThread, but no UIDispatcher is available to dispatch or invoke " + "asynchronous operations on the UI thread. To use the DispatcherHelper, initialize it from the UI thread " +
                                                "first, e.g. by calling DispatcherHelper.Initialize().");

                builder.AppendLine();
                builder.Append("If you are on a pure WPF app, the easiest way is to just call DispatcherHelper.Initialize() in the constructor of your App-class (App.xaml.cs). " +
                               "If you are on another platform, e.g. Silverlight or WP7, use Initialize within a loaded event on your startup UI: DispatcherHelper.Initialize() in the constructor" +
                               " of your App-class (App.xaml.cs) will be called too early in most cases, so that the CurrentDispatcher used internally is not initialized yet.");

                throw new InvalidOperationException(builder.ToString());
            }
        }

        public static void Initialize()
        {
            // An existing dispatcher is kept while its thread is alive, so repeated calls change
            // nothing; a dispatcher whose thread has ended is replaced.
            if (UIDispatcher != null && UIDispatcher.Thread.IsAlive)
            {
                return;
            }

            // CurrentDispatcher belongs to the calling thread and is created for it if missing, so
            // calling this from a worker thread captures that worker instead of the UI thread.
            SetUIDispatcher(Dispatcher.CurrentDispatcher);
        }

        public static void InvokeOnUI(Action action)
        {
            if (action == null)
            {
                return;
            }

            checkDispatcher();

            if (UIDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                // Invoke blocks until the UI thread has run the action, so calling it while the UI
                // thread is waiting on this thread deadlocks.
                UIDispatcher.Invoke(action);
            }
        }
    }
}
