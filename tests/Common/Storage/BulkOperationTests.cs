using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using Fenvivia.Common.Storage.Exceptions;
using Xunit;

namespace Rentevia.Tests.Common.Storage
{
    public class BulkOperationTests
    {
        /// <summary>
        /// A bulk operation over names whose work per item is given by the test.
        /// </summary>
        private class NamesBulkOperation : AbstractBulkOperation<string, BulkOperationErrorArgs<string>>
        {
            private readonly IList<string> _names;
            private readonly Action<NamesBulkOperation, string, int> _execute;
            public readonly List<string> Executed = new List<string>();

            public NamesBulkOperation(IList<string> names, Action<NamesBulkOperation, string, int> execute)
            {
                _names = names;
                _execute = execute;
            }

            public override BulkOperationUIOptions UIOptions => new BulkOperationUIOptions();

            protected override void Execute(string item, IProgress<AtomicProgress> progress, StringBuilder processLog, int retryAttempts, CancellationToken cancellationToken)
            {
                Executed.Add(item);
                _execute(this, item, retryAttempts);
            }

            protected override AbstractBulkEnumerable<string> CreateEnumerable(IProgress<BulkOperationProgress<string>> progress, CancellationToken cancellationToken)
            {
                return new BulkEnumerable<string>(_names);
            }
        }

        [Fact]
        public void ARateLimitIsRetriedAutomaticallyAndReportedOnlyAfterTheLastTry()
        {
            var errors = new List<Exception>();
            var operation = new NamesBulkOperation(new[] { "once", "always" }, (self, item, attempt) =>
            {
                if (item == "always" || attempt == 0)
                {
                    throw AutoRetry.From(new RateLimitException("busy", TimeSpan.FromMilliseconds(1)), attempt);
                }
            });
            operation.Error += (sender, args) =>
            {
                errors.Add(args.Exception);
                args.Handling = BulkOperationErrorHandling.Skip;
            };

            var result = operation.Run();

            Assert.Equal(new[] { "once", "once" }, operation.Executed.GetRange(0, 2));
            Assert.Equal(2 + AutoRetry.MaxRetries + 1, operation.Executed.Count);
            Assert.IsType<RateLimitException>(Assert.Single(errors));
            Assert.Equal(new[] { "always" }, result.SkippedItems.Keys);
            Assert.Equal(new[] { "once", "always" }, result.ProcessedItems);
            Assert.False(result.Canceled);
        }

        [Fact]
        public void AnItemErrorGoesToTheHandlerWhichMayRetrySkipOrSkipAllOfItsKind()
        {
            var handled = new List<string>();
            var operation = new NamesBulkOperation(new[] { "a", "b", "c", "d" }, (self, item, attempt) =>
            {
                if (item == "a" && attempt == 0 || item != "a")
                {
                    throw new IOException(item);
                }
            });
            operation.Error += (sender, args) =>
            {
                handled.Add(args.ResponsibleItem);
                args.Handling = args.ResponsibleItem == "a" ? BulkOperationErrorHandling.Retry : BulkOperationErrorHandling.SkipAll;
            };

            var result = operation.Run();

            Assert.Equal(new[] { "a", "a", "b", "c", "d" }, operation.Executed);
            Assert.Equal(new[] { "a", "b" }, handled);
            Assert.Equal(new[] { "b", "c", "d" }, result.SkippedItems.Keys);
            Assert.IsType<IOException>(result.SkippedItems["c"]);
        }

        [Fact]
        public void CancelEndsTheRunAndAnAbortCancelsIt()
        {
            var cancelled = new NamesBulkOperation(new[] { "a", "b", "c" }, (self, item, attempt) =>
            {
                if (item == "b")
                {
                    self.Cancel();
                }
            });

            var result = cancelled.Run();

            Assert.True(result.Canceled);
            Assert.Equal(new[] { "a", "b" }, cancelled.Executed);
            Assert.Equal(new[] { "a" }, result.ProcessedItems);

            var aborted = new NamesBulkOperation(new[] { "a", "b" }, (self, item, attempt) => throw new IOException(item));
            aborted.Error += (sender, args) => args.Handling = BulkOperationErrorHandling.Abort;

            Assert.True(aborted.Run().Canceled);
            Assert.Equal(new[] { "a" }, aborted.Executed);
        }
    }
}
