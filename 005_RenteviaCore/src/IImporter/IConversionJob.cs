/*
 * Contract for a conversion job that holds source, target, physical root and password, exposes its
 * items and progress, and converts asynchronously with a caller-supplied error callback.
 */
using System;
using System.ComponentModel;
using Rentevia.Core.ISessions;
using Rentevia.Common.IO;
using System.Collections.ObjectModel;
using System.Threading;
using System.Security;
using System.Threading.Tasks;

namespace Rentevia.Core.IImporter
{
    public interface IConversionJob : INotifyPropertyChanged
    {
        long MaxProgress { get; }

        long Progress { get; }

        string Source { get; set; }

        string Target { get; set; }

        string PhysicalRoot { get; set; }

        SecureString Password { get; set; }

        ObservableCollection<IConversionItem> Items { get; }

        /// <summary>
        /// The onError callback takes five arguments and returns a FileOperationErrorHandling
        /// value, so the caller decides how each failed operation is handled.
        /// </summary>
        Task ConvertAsync(CancellationTokenSource ctoken, Func<object, string, string, string, Exception, FileOperationErrorHandling> onError, ISession session, Action<IConversionItem> itemAdded);
        
        Task RetrySkippd(CancellationTokenSource ctoken, Func<object, string, string, string, Exception, FileOperationErrorHandling> onError);

        bool CheckPassword();

        bool SourceConfigValid { get; }

        String SourceConfigValidationError { get; }
    }
}
