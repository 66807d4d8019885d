/*
 * Supplies a view-model base in which one value of the enum T names the dialog currently shown,
 * and the member named by Constants.NONE_DIALOG means no dialog. Commands parse string parameters
 * into T to open dialogs. Back, Close and OnNavigatedFrom cancel any running work and then reset
 * to the none member. The nested AsyncDialogAction and AsyncDialogFunc run work in a task started
 * by Task.Factory.StartNew, pass it a token from SharedCancellationTokenSource and set
 * IsRunningTask meanwhile. They then route success or failure into the default handlers, which
 * close dialogs, clear IsRunningTask and raise OperationSucceeded or OperationFailed.
 */
namespace Rentevia.UI.ViewModels
{
	#region Using Directives

	using Rentevia.UI.Analytics;

	using GalaSoft.MvvmLight.CommandWpf;

	using Fenvivia.Common.Logging;

	using System;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Threading.Tasks;

	#endregion

	/// <summary>
	/// Provides the Base-ViewModel for Rentevia with integrated modal dialogs. The type parameter <typeparamref name="T"/> MUST be an enumeration type which lists all the dialogs.
	/// </summary>
	/// <typeparam name="T">Enumeration type of all possible dialogs</typeparam>
	public abstract class RenteviaBaseViewModelWithDialogs<T> : RenteviaBaseViewModel where T : struct
	{
		#region Fields

		#region Protected Fields

		/// <summary>
		/// Each AsyncDialogAction or AsyncDialogFunc run replaces this source, and Back cancels it;
		/// it is never cleared, so a later Back cancels the same source again, which has no further
		/// effect.
		/// </summary>
		protected CancellationTokenSource SharedCancellationTokenSource;

		#endregion

		#region Private Fields

		private bool _isRunningTask;
		private T _selectedDialog;

		#endregion

		#endregion

		#region Constructors

		static RenteviaBaseViewModelWithDialogs()
		{

		}

		protected RenteviaBaseViewModelWithDialogs()
		{
			// The execute and can-execute delegates both parse the parameter as a member name of
			// T, ignoring case, so an unknown or null name makes Enum.Parse throw; the activity is
			// tracked before the dialog is shown.
			ShowDialogCommand = CreateRelayCommand<string>(
				command => { Fenvivia.Common.Analytics.Activity.TrackAlways(new ShowDialogActivity(command)); ShowDialog((T)Enum.Parse(typeof(T), command, ignoreCase: true)); },
				param => IsDialogEnabled((T)Enum.Parse(typeof(T), param, ignoreCase: true)));

			CloseAllDialogsCommand = CreateRelayCommand(CloseDialogs);
		}

		#endregion

		#region Overrides / Event Handlers

		#region Public Methods

		public override bool Back()
		{
			// Unlike CloseDialogs, this parse is case-sensitive, so NONE_DIALOG must match the
			// member name of T exactly.
			var noneDialog = (T)Enum.Parse(typeof(T), Constants.NONE_DIALOG);
			// Cancelling lets running work observe its token; IsRunningTask is cleared here
			// because the cancellation path in Run returns without touching it.
			if (SharedCancellationTokenSource != null)
			{
				SharedCancellationTokenSource.Cancel();
				IsRunningTask = false;
			}
			// Returns true only when a dialog was open and is now closed; with no dialog open it
			// returns false, even if a task was just cancelled.
			if (!Equals(SelectedDialog, noneDialog))
			{
				SelectedDialog = noneDialog;
				return true;
			}

			return false;
		}

		public override void OnNavigatedFrom()
		{
			base.OnNavigatedFrom();

			// Leaving the view cancels pending work and closes any dialog; the result of Back is
			// ignored here.
			Back();
		}

		#endregion

		#endregion

		#region Properties

		/// <summary>
		/// Notifies component that it's waiting for a long taking task, for example a storage server roundtrip.
		/// <remarks>Set this to <value>false</value> when task is complete.</remarks>
		/// </summary>
		public bool IsRunningTask
		{
			get { return _isRunningTask; }
			set { Set(() => IsRunningTask, ref _isRunningTask, value); }
		}

		/// <summary>
		/// The dialog which is currently shown.
		/// </summary>
		public T SelectedDialog
		{
			get { return _selectedDialog; }
			set
			{
				// MvvmLight's Set raises PropertyChanged only when the value changes, so the
				// explicit raise that follows notifies bindings even when the same dialog is
				// selected again.
				Set(() => SelectedDialog, ref _selectedDialog, value);
				RaisePropertyChanged(() => SelectedDialog);
			}
		}

		public RelayCommand<string> ShowDialogCommand { get; private set; }

		public RelayCommand CloseAllDialogsCommand { get; private set; }

		#endregion

		#region Methods

		#region Protected Methods

		/// <summary>
		/// Raises OperationSucceeded only when args are given; the parameterless call, used by the
		/// async wrappers when no success title is set, just closes dialogs and clears
		/// IsRunningTask.
		/// </summary>
		protected void DefaultSuccessHandler(SuccessEventArgs args = null)
		{
			CloseDialogs();
			IsRunningTask = false;
			if (args != null)
			{
				OnOperationSucceeded(args);
			}
		}

		public void DefaultSuccessHandler(string message)
		{
			DefaultSuccessHandler(new SuccessEventArgs(message));
		}

		/// <summary>
		/// Unlike the success path, failure is always reported through OperationFailed, but nothing
		/// is logged here; OnException adds the logging.
		/// </summary>
		public void DefaultExceptionHandler(ErrorEventArgs args)
		{
			CloseDialogs();
			IsRunningTask = false;
			OnOperationFailed(args);
		}

		public void DefaultExceptionHandler(string message, Exception e)
		{
			DefaultExceptionHandler(new ErrorEventArgs(message, e));
		}

		public void DefaultExceptionHandler(string title, string description)
		{
			DefaultExceptionHandler(new ErrorEventArgs(title, description));
		}

		/// <summary>
		/// Backs the can-execute check of ShowDialogCommand; overrides can return false to disable
		/// opening a particular dialog.
		/// </summary>
		protected virtual bool IsDialogEnabled(T dialogToShow)
		{
			return true;
		}

		protected virtual void ShowDialog(T dialog)
		{
			SelectedDialog = dialog;
		}

		#endregion

		#region Public Methods

		public void CloseDialogs()
		{
			// Parses NONE_DIALOG case-insensitively, so a member name that differs only in casing
			// still resolves.
			SelectedDialog = (T)Enum.Parse(typeof(T), Constants.NONE_DIALOG, ignoreCase: true);
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Takes the same steps as DefaultSuccessHandler, but first logs the runtime type name and
		/// always raises OperationSucceeded, here with a parameterless SuccessEventArgs.
		/// </summary>
		protected void OnSuccess()
		{
			Log.UI.Info(GetType().Name + ".OnSuccess");
			CloseDialogs();
			IsRunningTask = false;
			OnOperationSucceeded(new SuccessEventArgs());
		}

		protected void OnSuccess(string successMessage)
		{
			Log.UI.Info(GetType().Name + ".OnSuccess", successMessage);
			CloseDialogs();
			IsRunningTask = false;
			OnOperationSucceeded(new SuccessEventArgs(successMessage));
		}

		/// <summary>
		/// Logs the title and the exception together as one anonymous object before closing dialogs
		/// and reporting the failure.
		/// </summary>
		protected void OnException(string errorTitle, Exception e)
		{
			Log.UI.Error(GetType().Name + ".OnException", new { errorTitle, e });
			CloseDialogs();
			IsRunningTask = false;
			OnOperationFailed(new ErrorEventArgs(errorTitle, e));
		}

		protected void OnException(Exception e)
		{
			Log.UI.Error(GetType().Name + ".OnException", e);
			CloseDialogs();
			IsRunningTask = false;
			OnOperationFailed(new ErrorEventArgs(e));
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// By default this behaves as Back and discards its result; subclasses can override it.
		/// </summary>
		public virtual void Close()
		{
			Back();
		}

		#endregion

		#endregion

		/// <summary>
		///   <see cref="Action" />, <see cref="Func{TResult}" /> etc. business logic wrapper with awaits and dialog visibility logic.
		/// </summary>
		public class AsyncDialogAction
		{
			#region Constructors

			#region Public Constructors

			/// <summary>
			/// Every delegate is optional here, but Run invokes Action without a check, so a null
			/// Action shows up as a NullReferenceException on the failure path.
			/// </summary>
			public AsyncDialogAction(RenteviaBaseViewModelWithDialogs<T> renteviaBaseViewModelWithDialogs, Action<CancellationToken> action = null, string operationFailedTitle = null, string operationSucceededTitle = null, Action<Exception> exceptionHandler = null, Action successHandler = null)
			{
				_vm = renteviaBaseViewModelWithDialogs;
				Action = action;
				OperationFailedTitle = operationFailedTitle;
				OperationSucceededTitle = operationSucceededTitle;
				ExceptionHandler = exceptionHandler;
				SuccessHandler = successHandler;
			}

			#endregion

			#endregion

			#region Fields

			private readonly RenteviaBaseViewModelWithDialogs<T> _vm;

			#endregion

			#region Properties

			#region Public Properties

			public Action<CancellationToken> Action { get; set; }
			public string OperationFailedTitle { get; set; }
			public string OperationSucceededTitle { get; set; }
			public Action<Exception> ExceptionHandler { get; set; }
			public Action SuccessHandler { get; set; }

			#endregion

			#endregion

			#region Methods

			#region Public Methods

			public async Task Run()
			{
				// A new source per run replaces the previous one without cancelling it, so Back
				// only reaches the most recently started operation.
				_vm.SharedCancellationTokenSource = new CancellationTokenSource();

				try
				{
					_vm.IsRunningTask = true;

					// The token is read from the view-model inside the task, not captured before
					// StartNew is called.
					await Task.Factory.StartNew(() => Action(_vm.SharedCancellationTokenSource.Token));

					// A custom SuccessHandler replaces the default entirely, so it must close
					// dialogs and clear IsRunningTask itself; any exception it throws lands in the
					// catch below.
					if (SuccessHandler != null)
					{
						SuccessHandler();
					}
					else if (!string.IsNullOrWhiteSpace(OperationSucceededTitle))
					{
						// A non-blank title raises OperationSucceeded with that message, while the
						// parameterless fallback closes dialogs without raising it.
						_vm.DefaultSuccessHandler(OperationSucceededTitle);
					}
					else
					{
						_vm.DefaultSuccessHandler();
					}
				}
				catch (Exception e)
				{
					// Cancellation, including TaskCanceledException, is swallowed without any
					// report, and IsRunningTask stays as Back left it.
					if (e is OperationCanceledException)
					{
						return;
					}
					else if (ExceptionHandler != null)
					{
						// A custom ExceptionHandler replaces the default entirely, including the
						// logging, the closing of dialogs and the clearing of IsRunningTask.
						ExceptionHandler(e);
					}
					else
					{

						// OperationFailedTitle is null when the caller did not supply one.
						_vm.OnException(OperationFailedTitle, e);
					}
				}
			}

			/// <summary>
			/// These shorthands build a one-off wrapper and never pass custom handlers.
			/// </summary>
			public static async Task Run(RenteviaBaseViewModelWithDialogs<T> renteviaBaseViewModelWithDialogs, Action<CancellationToken> action, string operationFailedTitle)
			{
				await new AsyncDialogAction(renteviaBaseViewModelWithDialogs, action, operationFailedTitle).Run();
			}

			public static async Task Run(RenteviaBaseViewModelWithDialogs<T> renteviaBaseViewModelWithDialogs, Action<CancellationToken> action, string operationFailedTitle, string operationSucceededTitle)
			{
				await new AsyncDialogAction(renteviaBaseViewModelWithDialogs, action, operationFailedTitle, operationSucceededTitle).Run();
			}

			#endregion

			#endregion
		}

		/// <summary>
		///   <see cref="Action" />, <see cref="Func{TResult}" /> etc. business logic wrapper with awaits and dialog visibility logic.
		/// </summary>
		public class AsyncDialogFunc<T1>
		{
			#region Constructors

			#region Public Constructors

			/// <summary>
			/// Mirrors AsyncDialogAction step for step, but returns the function's result.
			/// </summary>
			public AsyncDialogFunc(RenteviaBaseViewModelWithDialogs<T> renteviaBaseViewModelWithDialogs, Func<CancellationToken, T1> func = null, string operationFailedTitle = null, string operationSucceededTitle = null, Action<Exception> exceptionHandler = null, Action successHandler = null)
			{
				_vm = renteviaBaseViewModelWithDialogs;
				Func = func;
				OperationFailedTitle = operationFailedTitle;
				OperationSucceededTitle = operationSucceededTitle;
				ExceptionHandler = exceptionHandler;
				SuccessHandler = successHandler;
			}

			#endregion

			#endregion

			#region Fields

			private readonly RenteviaBaseViewModelWithDialogs<T> _vm;

			#endregion

			#region Properties

			#region Public Properties

			public Func<CancellationToken, T1> Func { get; set; }
			public string OperationFailedTitle { get; set; }
			public string OperationSucceededTitle { get; set; }
			public Action<Exception> ExceptionHandler { get; set; }
			public Action SuccessHandler { get; set; }

			#endregion

			#endregion

			#region Methods

			#region Public Methods

			public async Task<T1> Run()
			{
				_vm.SharedCancellationTokenSource = new CancellationTokenSource();
				T1 result;
				try
				{
					_vm.IsRunningTask = true;

					result = await Task.Factory.StartNew(() => Func(_vm.SharedCancellationTokenSource.Token));

					if (SuccessHandler != null)
					{
						SuccessHandler();
					}
					else if (!string.IsNullOrWhiteSpace(OperationSucceededTitle))
					{
						_vm.DefaultSuccessHandler(OperationSucceededTitle);
					}
					else
					{
						_vm.DefaultSuccessHandler();
					}
				}
				catch (Exception e)
				{
					if (e is OperationCanceledException)
					{
						// On cancellation the caller gets default(T1), for example null for a
						// reference type or 0 for int, which cannot be told apart from a genuine
						// result.
						return default(T1);
					}
					else if (ExceptionHandler != null)
					{
						ExceptionHandler(e);
					}
					else
					{

						_vm.OnException(OperationFailedTitle, e);
					}
					// Failures also yield default(T1) once the handler has run, so callers needing
					// to tell failure apart must rely on ExceptionHandler or OperationFailed.
					return default(T1);
				}

				return result;
			}

			public static async Task<T1> Run(RenteviaBaseViewModelWithDialogs<T> renteviaBaseViewModelWithDialogs, Func<CancellationToken, T1> func, string operationFailedTitle)
			{
				return await new AsyncDialogFunc<T1>(renteviaBaseViewModelWithDialogs, func, operationFailedTitle).Run();
			}

			public static async Task<T1> Run(RenteviaBaseViewModelWithDialogs<T> renteviaBaseViewModelWithDialogs, Func<CancellationToken, T1> func, string operationFailedTitle, string operationSucceededTitle)
			{
				return await new AsyncDialogFunc<T1>(renteviaBaseViewModelWithDialogs, func, operationFailedTitle, operationSucceededTitle).Run();
			}

			#endregion

			#endregion
		}
	}
}
