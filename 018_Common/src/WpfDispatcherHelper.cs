/*
 * Runs actions on the UI thread through one WPF Dispatcher captured by Initialize and kept in a
 * static field shared by every instance. A caller already on that thread runs the action inline;
 * other callers go through the dispatcher.
 */
using System;
using System.Text;
using System.Windows.Threading;
using Fenvivia.Common.Helpers;

internal sealed class WpfDispatcherHelper : AbstractDispatcherHelper
{
    private static Dispatcher UIDispatcher;

    public static Dispatcher GetDispatcher()
    {
        return UIDispatcher;
    }

    public override void CheckBeginInvokeOnUI(Action action)
    {
        if (action == null) return;

        CheckDispatcher();

        if (UIDispatcher.CheckAccess())
        {
            action();
        }
        else
        {
            // BeginInvoke queues the action and returns at once, while InvokeOnUI blocks until the
            // action has run.
            UIDispatcher.BeginInvoke(action);
        }
    }

    private static void CheckDispatcher()
    {
        if (UIDispatcher == null)
        {
            var sb = new StringBuilder("Initialize must be called from UI thread.");
            sb.AppendLine();
            sb.Append("Call DispatcherHelper.Initialize in the static App constructor or before using DispatcherHelper services.");

            throw new InvalidOperationException(sb.ToString());
        }
    }

    /// <summary>
    /// Initializes this instance. This must be called before using any Dispatcher method.
    /// </summary>
    public override void Initialize()
    {
        // Takes the calling thread's dispatcher, so this must run on the UI thread. An existing
        // dispatcher is kept while its thread is alive.
        if (UIDispatcher != null && UIDispatcher.Thread.IsAlive) return;

        UIDispatcher = Dispatcher.CurrentDispatcher;
    }

    public override void Reset()
    {
        // After Reset, any call with a non-null action throws until Initialize runs again. Null
        // actions return before the check.
        UIDispatcher = null;
    }

    public override void InvokeOnUI(Action action)
    {
        if (action == null) return;

        CheckDispatcher();

        if (UIDispatcher.CheckAccess())
        {
            action();
        }
        else
        {
            UIDispatcher.Invoke(action);
        }
    }
}
