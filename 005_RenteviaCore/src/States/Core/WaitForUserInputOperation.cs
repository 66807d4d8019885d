/*
 * Runs one prompt for user input as an observable. Subscribing to the sequence from Run hands the
 * given state to the subscriber through OnNext and then blocks the subscribing thread until the
 * state's CompletionHandler is invoked with an answer. The answer is kept in Result and the
 * sequence completes. A canceled answer ends the sequence with an OperationCanceledException
 * instead.
 */
using Rentevia.Core.States.Core.Models;
using System;
using System.Reactive.Linq;
using System.Threading;

namespace Rentevia.Core.States.Core
{
    public class WaitForUserInputOperation<T> where T : UserInputResult
    {
        private T result;

        private WaitForUserInputOperation()
        {
        }

        public static WaitForUserInputOperation<T> Create()
        {
            var operation = new WaitForUserInputOperation<T>();

            return operation;
        }

        [Obsolete("Replace with inputSubject (See RenteviaProtection)")]
        public T Result
        {
            get
            {
                return this.result;
            }
        }

        private void SetResult(T value)
        {
            this.result = value;
        }

        public IObservable<UserInputState<T>> Run(UserInputState<T> state)
        {
            var observable = Observable.Create<UserInputState<T>>(observer =>
            {
                try
                {
                    // The answer is stored before OnCompleted, so code that reads Result when
                    // completion arrives already sees it.
                    SetResult(WaitForUserInput(state, observer, new CancellationTokenSource()));
                    observer.OnCompleted();
                }
                catch (Exception ex)
                {
                    observer.OnError(ex);
                }

                // The returned disposer does nothing, so unsubscribing does not release a thread
                // that is still waiting.
                return () => { };
            });

            return observable;
        }

        private T WaitForUserInput(UserInputState<T> state, IObserver<UserInputState<T>> observer, CancellationTokenSource cancellationTokenSource)
        {
            var completionEvent = new ManualResetEvent(false);
            var value = default(T);

            // The handler may run on another thread or during OnNext. In the second case the event
            // is already set, and WaitOne returns at once.
            state.CompletionHandler = (answer) =>
            {
                if (answer.Canceled)
                {
                    cancellationTokenSource.Cancel();
                }

                value = answer;
                completionEvent.Set();
            };

            observer.OnNext(state);

            completionEvent.WaitOne();

            // This throws for a canceled answer, so Run reports OnError and Result keeps its
            // previous value.
            cancellationTokenSource.Token.ThrowIfCancellationRequested();

            return value;
        }
    }
}
