/*
 * Runs actions on a WPF dispatcher that Initialize captures into a static field shared by all
 * instances. Initialize must run on the target thread first; otherwise InvokeOnUI and
 * CheckBeginInvokeOnUI throw InvalidOperationException. Both run the action inline when already on
 * the dispatcher's thread. Otherwise CheckBeginInvokeOnUI queues the action, and InvokeOnUI blocks
 * until it has run.
 */
using System;
using System.Text;
using System.Windows.Threading;

using Fenvivia.Common.Helpers;


// ReSharper disable once CheckNamespace
internal sealed class UiDispatcherHelper : AbstractDispatcherHelper
{
  #region Fields

  private static Dispatcher _currentInstance;

  #endregion

  #region Methods
  
  public static Dispatcher GetDispatcher()
	{
		return _currentInstance;
	}

  private static void SetDispatcher(Dispatcher value)
  {
    _currentInstance = value;
  }
  
  public override void CheckBeginInvokeOnUI(Action action)
  {
    if (action == null)
    {
      return;
    }

    InitializationCheck();

    if (GetDispatcher().CheckAccess())
    {
      action();
    }
    else
    {
      GetDispatcher().BeginInvoke(action);
    }
  }

  private static void InitializationCheck()
  {
		if (GetDispatcher() == null)
    {
      var text = new StringBuilder(StringResources.GetString(-1394396589));
      text.AppendLine();
      text.Append(StringResources.GetString(-1394396286));
      throw new InvalidOperationException(text.ToString());
    }
  }

  public override void Initialize()
  {
    // A dispatcher whose thread has ended is replaced with the current thread's dispatcher, so
    // calling Initialize again from a new UI thread takes effect.
    if (GetDispatcher() != null && GetDispatcher().Thread.IsAlive)
      return;
    SetDispatcher(Dispatcher.CurrentDispatcher);
  }

  public override void Reset()
  {
    SetDispatcher(null);
  }

  public override void InvokeOnUI(Action action)
  {
    if (action == null)
    {
      return;
    }

    InitializationCheck();

    if (GetDispatcher().CheckAccess())
    {
      action();
    }
    else
    {
      GetDispatcher().Invoke(action);
    }
  }

  #endregion
}
