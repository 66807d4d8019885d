/*
 * Base for view models that navigate through an INavigationController and report outcomes through
 * the OperationFailed and OperationSucceeded events. Commands made with CreateRelayCommand are
 * stored in a thread-safe bag so RaiseCanExecuteChanged can refresh them all at once. The
 * expression-based RaisePropertyChanged does that refresh after every property change. Both
 * RaisePropertyChanged overrides marshal the notification onto the UI thread through
 * DispatcherHelper, so properties can be set from background threads.
 */
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using System.Reflection;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Linq;
using Rentevia.Core;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.ViewModels
{
    public abstract class BaseViewModel : SecObservableObject
    {
        #region Fields

        /// <summary>
        /// Name of a public method looked up by reflection on each stored command; commands whose
        /// type lacks it are skipped.
        /// </summary>
        private const string CanExecuteRefreshMethodName = "CanExecuteRefreshMethod";

        private readonly ConcurrentBag<ICommand> allCommands = new ConcurrentBag<ICommand>();

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves NavigationController, BackCommand and NavigateCommand null, so navigation and
        /// both commands work only after the other constructor.
        /// </summary>
        public BaseViewModel()
        {
        }

        protected BaseViewModel(INavigationController navigationController)
        {
            allCommands = new ConcurrentBag<ICommand>();

            NavigationController = navigationController;

            // NavigateCommand takes a string target, which the private Navigate overload turns
            // into SecNavigationEventArgs through FromString.
            NavigateCommand = CreateRelayCommand<string>(Navigate);

            // The bool returned by Back is discarded by the command.
            BackCommand = CreateRelayCommand(() => Back());
        }
        #endregion

        #region Properties

        public RelayCommand BackCommand { get; private set; }

        public RelayCommand<string> NavigateCommand { get; private set; }

        public object NavigationOrigin { get; set; }

        protected INavigationController NavigationController { get; private set; }

        #endregion

        #region Events

        public event EventHandler<ErrorEventArgs> OperationFailed;

        public event EventHandler<SuccessEventArgs> OperationSucceeded;

        #endregion

        #region Methods

        public virtual bool Back()
        {
            return false;
        }

        protected override void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // CheckBeginInvokeOnUI runs the work inline when already on the UI thread and
            // otherwise queues it. Off the UI thread, the event and the command refresh may
            // therefore happen after this method returns.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                base.RaisePropertyChanged(propertyExpression);
                RaiseCanExecuteChanged();
            });
        }

        public override void RaisePropertyChanged(string propertyName)
        {
            // Unlike the expression overload, this one does not refresh the commands' CanExecute
            // state.
            DispatcherHelper.CheckBeginInvokeOnUI(() => base.RaisePropertyChanged(propertyName));
        }

        protected RelayCommand CreateRelayCommand(Action execute, Func<bool> canExecute = null)
        {
            var command = new RelayCommand(execute, canExecute, false);
            // Registering the command here is what lets RaiseCanExecuteChanged reach it; commands
            // built directly with new are not refreshed.
            allCommands.Add(command);
            return command;
        }

        protected RelayCommand<T> CreateRelayCommand<T>(Action<T> execute, Func<T, bool> canExecute = null)
        {
            var command = new RelayCommand<T>(execute, canExecute, false);
            allCommands.Add(command);
            return command;
        }

        protected void RaiseCanExecuteChanged()
        {
            foreach (var command in allCommands)
            {
                // Looks up the refresh method on each command's runtime type and invokes it with
                // no arguments.
                MethodInfo method = command.GetType().GetMethod(CanExecuteRefreshMethodName);
                if (method != null)
                {
                    method.Invoke(command, null);
                }
            }

            // Only RelayCommand<object> instances match here. Plain RelayCommand and typed ones,
            // such as the RelayCommand<string> behind NavigateCommand, rely on the reflective call
            // above.
            foreach (var command in allCommands.OfType<RelayCommand<object>>())
            {
                command.RaiseCanExecuteChanged();
            }
        }

        public virtual void OnNavigatedTo(SecNavigationEventArgs args)
        {
            // Remembers who navigated here, taken from the args' Sender.
            NavigationOrigin = args.Sender;
        }

        public virtual void OnNavigatedFrom()
        {
        }

        protected void Navigate(SecNavigationEventArgs args)
        {
            NavigationController.Navigate(this, args);
        }

        private void Navigate(string target)
        {
            Navigate(SecNavigationEventArgs.FromString(target));
        }

        protected virtual void OnOperationFailed(ErrorEventArgs e)
        {
            // Does nothing when no handler is attached.
            OperationFailed?.Invoke(this, e);
        }

        protected internal virtual void OnOperationSucceeded(SuccessEventArgs e)
        {
            OperationSucceeded?.Invoke(this, e);
        }

        #endregion
    }
}
