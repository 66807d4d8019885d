using System;
using System.Reactive.Disposables;
using Rentevia.UI.ViewModels;

namespace Rentevia.UI.WPF.BCApp.Pages
{
    /// <summary>
    /// Base of the view models built from reactive properties: each property and subscription is
    /// added to Disposable and ended together with the view model.
    /// </summary>
    public abstract class AbstractDisposableViewModel : BaseViewModel, IDisposable
    {
        protected CompositeDisposable Disposable { get; } = new CompositeDisposable();

        public void Dispose()
        {
            Disposable.Dispose();
        }
    }
}
