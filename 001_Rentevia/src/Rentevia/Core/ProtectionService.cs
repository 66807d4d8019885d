/*
 * Runs the app lock as a reactive state machine over ProtectionState. The state lives in a
 * behavior subject that starts at Initial with no context. Release requests passed to Input count
 * only while the state is Protected. Lifecycle events drive the rest: suspend and new-user unlock
 * store a deadline of now plus the configured delay, resume locks once that deadline has passed,
 * start releases while it has not, and protect locks at once.
 */
using Rentevia.Core.States.Protection;
using Rentevia.UI.WPF;
using Org.BouncyCastle.Security;
using Fenvivia.Common.Logging;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Rentevia.Core
{
	public class ProtectionService
	{
		public const int DEFAULT_PASSPHRASE_KDF_ITERATIONS = 5000;

		/// <summary>
		/// Each member, None included, is its own bit. IsValid matches only the single bits
		/// Passphrase, Passcode and Fingerprint, so a combined value falls to the default branch
		/// and is rejected.
		/// </summary>
		[Flags]
		public enum Method
		{
			None = 1,
			Passcode = 2,
			Passphrase = 4,
			Fingerprint = 8
		}

		/// <summary>
		/// Values are milliseconds that are added to the current time to form the protection
		/// deadline; for example, OneMinute is 60000 ms.
		/// </summary>
		public enum Delay
		{
			Immediately = 0,
			TwoSeconds = 2000,
			OneMinute = 60000,
			FiveMinutes = 300000,
			FifteenMinutes = 900000,
		}

		private LifecycleService lifecycleService = BCApp.ServicesHolder.LifecycleService;
		private IEncryptionService encryptionService = BCApp.ServicesHolder.EncryptionService;

		/// <summary>
		/// Mirrors the latest published state and is written by the last subscription in the
		/// constructor, so CurrentState can be read synchronously.
		/// </summary>
		private ProtectionState state;
		private Subject<ReleaseRequest> write = new Subject<ReleaseRequest>();
		private BehaviorSubject<ProtectionStateContext> stateSubject = new BehaviorSubject<ProtectionStateContext>(new ProtectionStateContext(ProtectionState.Initial, null));
		private IProtectionSettings settings = DefaultRenteviaSettings.Instance.ProtectionSettings;

		public ProtectionService()
		{
			// Each request is paired with the latest state and dropped unless that state is
			// Protected, so input while Initial or Released has no effect.
			IObservable<ReleaseRequest> requests = write.WithLatestFrom(stateSubject, (a, b) => Tuple.Create(a, b)).Where(a => a.Item2.State == ProtectionState.Protected).Select(a => a.Item1);
			// A request with no method releases only when no protection method is enabled.
			requests.Where(a => a.ProtectionMethod == Method.None).Where(a => !IsEnabled()).Select(a => Map(a)).Subscribe(stateSubject);
			// The order matters. The method is saved and Protected is republished with the context
			// flag true before validation. ObserveOn then moves key derivation off the caller's
			// thread, so the result is published from the task pool.
			requests.Where(a => a.ProtectionMethod != Method.None).Do(a => Store(a)).Do(PublishProtected).ObserveOn(TaskPoolScheduler.Default).Select(IsValidOrRejected).Select(a => Map(a)).Subscribe(stateSubject);

			// Example: suspending at time T with FiveMinutes stores T+5 min. A resume at T+4 min
			// keeps the state Released, while a resume at T+6 min makes it Protected.
			lifecycleService.Lifecycle.Where(a => a == LifecycleService.Event.Resume).WithLatestFrom(stateSubject, (a, b) => b).Where(a => a.State == ProtectionState.Released).Select(a => DateTime.Now).Where(IsProtectionDue).Select(a => Map(a)).Subscribe(stateSubject);
			// When protection is due at start, nothing is published, so the state stays Initial.
			lifecycleService.Lifecycle.Where(a => a == LifecycleService.Event.Start).WithLatestFrom(stateSubject, (a, b) => b).Where(a => a.State == ProtectionState.Initial).Select(a => DateTime.Now).Where(IsProtectionNotDue).Select(MapToReleased).Subscribe(stateSubject);

			lifecycleService.Lifecycle.Where(a => a == LifecycleService.Event.Suspend).WithLatestFrom(stateSubject, (a, b) => b).Where(a => a.State == ProtectionState.Released).Select(a => Map(a)).Subscribe(a => StoreProtectionTime(a));

			// Stores a deadline of now, because the delay is Immediately, and locks.
			lifecycleService.Lifecycle.Where(a => a == LifecycleService.Event.Protect).Select(a => Delay.Immediately).Do(StoreDelayedProtectionTime).Select(MapToProtected).Subscribe(stateSubject);
			// After a new user unlocks, the deadline becomes now plus the configured delay and the
			// state becomes Released.
			lifecycleService.Lifecycle.Where(a => a == LifecycleService.Event.NewUserUnlocked).Select(a => Map(a)).Do(StoreDelayedReleaseTime).Select(MapDelayToReleased).Subscribe(stateSubject);
			// This is subscribed last; the behavior subject replays Initial at once, so
			// CurrentState starts as Initial.
			stateSubject.Subscribe(a => Store(a));
		}

		/// <summary>
		/// DistinctUntilChanged hides repeats, such as Protected republished before a failed check,
		/// while Context emits on every push.
		/// </summary>
		public IObservable<ProtectionState> State => stateSubject.Select(a => a.State).DistinctUntilChanged();
		public IObservable<ProtectionContext> Context => stateSubject.Select(a => a.Context);

		public ProtectionState CurrentState => state;

		private void StoreState(ProtectionState a)
		{
			this.state = a;
		}

		/// <summary>
		/// The reset is deferred: it runs on each subscription rather than on this call, and the
		/// sequence completes without values.
		/// </summary>
		public IObservable<Unit> Reset()
		{
			return Observable.Create<Unit>(observer =>
			{
				settings.Reset();
				observer.OnCompleted();
				return Disposable.Empty;
			}).IgnoreElements();
		}

		public void Input(ReleaseRequest result)
		{
			write.OnNext(result);
		}

		private ProtectionStateContext Map(ProtectionState a, bool b)
		{
			return new ProtectionStateContext(a, new ProtectionContext(settings, b));
		}

		private bool IsValid(ReleaseRequest a)
		{
			if (string.IsNullOrWhiteSpace(a.Value))
			{
				return false;
			}

			switch (a.ProtectionMethod)
			{
				case Method.Passphrase:
					try
					{
						// Hashes the entry with the stored Base64 salt and iteration count and
						// compares the result with the stored hash. A malformed salt throws
						// FormatException, which IsValidOrRejected turns into a rejection.
						return encryptionService.GetProtectionHash(a.Value, Convert.FromBase64String(settings.PassphraseSalt), settings.PassphraseKdfIterations).Equals(settings.Passphrase);
					}
					catch (EncryptionException e)
					{
						Log.Protection.Error("decrypt protection passphrase failed", e);

						return false;
					}

				case Method.Passcode:
					return a.Value.Equals(settings.Passcode);

				case Method.Fingerprint:
					// The value must parse as a boolean such as "True"; any other text throws
					// FormatException and is rejected.
					return Convert.ToBoolean(a.Value) && settings.IsFingerprintProtectionEnabled;

				default:
					throw new ArgumentException("invalid ProtectionMethod");
			}
		}

		/// <summary>
		/// Turns format and argument errors, including an unknown method, into a failed attempt so
		/// that the exception does not reach the state subject as an error.
		/// </summary>
		private bool IsValidOrRejected(ReleaseRequest a)
		{
			try
			{
				return IsValid(a);
			}
			catch (FormatException e)
			{
				Log.Protection.Error("validate release request failed", e);
				return false;
			}
			catch (ArgumentException e)
			{
				Log.Protection.Error("validate release request failed", e);
				return false;
			}
		}

		private void StoreProtectionTime(Delay a, DateTime @default)
		{
			DateTime dateTime = @default.Add(TimeSpan.FromMilliseconds((int)a));
			Log.Protection.Info(string.Format("store protection time -> {0}", dateTime), null);
			settings.ProtectionTime = dateTime;
		}

		private bool IsProtectionDue(DateTime a)
		{
			// Due means strictly later than the deadline; when no method is enabled, protection is
			// never due.
			return IsEnabled() && a > settings.ProtectionTime;
		}

		private bool IsEnabled()
		{
			return settings.IsPassphraseProtectionEnabled || settings.IsPasscodeProtectionEnabled || settings.IsFingerprintProtectionEnabled;
		}

		private ProtectionStateContext Map(ReleaseRequest a)
		{
			return Map(ProtectionState.Released, false);
		}

		private void Store(ReleaseRequest a)
		{
			settings.LastProtectionMethod = a.ProtectionMethod;
		}

		private void PublishProtected(ReleaseRequest a)
		{
			stateSubject.OnNext(Map(ProtectionState.Protected, true));
		}

		/// <summary>
		/// On success this clears the failed-attempt counter and releases; on failure it adds one
		/// to the counter and stays Protected.
		/// </summary>
		private ProtectionStateContext Map(bool a)
		{
			if (a)
			{
				settings.FailedAttempts = 0;
				return Map(ProtectionState.Released, false);
			}
			else
			{
				settings.FailedAttempts++;
				return Map(ProtectionState.Protected, false);
			}
		}

		private ProtectionStateContext Map(DateTime a)
		{
			return Map(ProtectionState.Protected, false);
		}

		private bool IsProtectionNotDue(DateTime a)
		{
			return !IsProtectionDue(a);
		}

		private ProtectionStateContext MapToReleased(DateTime a)
		{
			return Map(ProtectionState.Released, false);
		}

		/// <summary>
		/// Ignores its argument and returns the configured delay for the suspend pipeline.
		/// </summary>
		private Delay Map(ProtectionStateContext a)
		{
			return settings.ProtectionDelay;
		}

		private void StoreProtectionTime(Delay a)
		{
			StoreProtectionTime(a, DateTime.Now);
		}

		private void StoreDelayedProtectionTime(Delay a)
		{
			StoreProtectionTime(a, DateTime.Now);
		}

		private ProtectionStateContext MapToProtected(Delay a)
		{
			return Map(ProtectionState.Protected, false);
		}

		private Delay Map(LifecycleService.Event a)
		{
			return settings.ProtectionDelay;
		}

		private void StoreDelayedReleaseTime(Delay a)
		{
			StoreProtectionTime(a, DateTime.Now);
		}

		private ProtectionStateContext MapDelayToReleased(Delay a)
		{
			return Map(ProtectionState.Released, false);
		}

		private void Store(ProtectionStateContext a)
		{
			StoreState(a.State);
		}
	}
}
