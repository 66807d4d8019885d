using System;
using System.Diagnostics;
using System.Management;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using CancellationTokenExtensions = Fenvivia.Common.CancellationTokenExtensions;
namespace Rentevia.Common
{
    public static class Repeat
    {
        public const int MinPollIntervalSeconds = 15;
        public const int MaxPollIntervalSeconds = 10800;
        public static TimeSpan PollInterval;

        /// <summary>
        ///     This will execute the given Action on a new Thread.
        ///     Before each execution of the given action, the thread will pause for
        ///     PollInterval as long as the given CancellationToken has
        ///     not been set as cancelled.
        /// </summary>
        public static Task Interval(TimeSpan pollInterval, Action<CancellationToken> action, CancellationToken token)
        {
            PollInterval = pollInterval;
            // PollInterval is static and read before every wait, so a later call to Interval
            // changes the pause of every loop still running. Neither Interval nor the loop clamps
            // it to MinPollIntervalSeconds..MaxPollIntervalSeconds.
            return Task.Factory.StartNew(delegate
                                             {
                                                 // The action first runs after one full wait, not at
                                                 // start. The loop ends once WaitFor returns true. An
                                                 // exception from the action ends the loop and faults
                                                 // the returned task.
                                                 while (!CancellationTokenExtensions.WaitFor(token, PollInterval))
                                                 {
                                                     action(token);
                                                 }
                                             },
                                         token,
                                         TaskCreationOptions.LongRunning,
                                         TaskScheduler.Default);
        }
    }
}
namespace Rentevia.Common
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary> Reties specified operation. </summary>
    public class RetryUtils
    {
        /// <summary>	Retries the specified action. </summary>
        ///  <exception cref="Exception">
        ///  Thrown when Exception (exception not handled) (exception not handled) error condition
        ///  occurs.
        ///  </exception>
        /// <param name="action">	 	The action. </param>
        /// <param name="numRetries">	Number of retries. </param>
        /// <param name="retryTimeout">	Timeout of the retry. </param>
        public static void RetryAction(Action action, int numRetries, int retryTimeout)
        {
            // Attempts run numRetries + 1 times with retryTimeout ms between them. For example,
            // numRetries 2 gives 3 attempts and 2 sleeps. With 0 or less there is one attempt and
            // its exception is rethrown unchanged.
            do
            {
                try
                {
                    action();
                    return;
                }
                catch
                {
                    if (numRetries <= 0)
                        throw;

                    Thread.Sleep(retryTimeout);
                }
            } while (numRetries-- > 0);
        }

        public static async Task RetryTask(Func<Task> taskToAwait, Func<Task> taskIfFailed, Type exception)
        {
            try
            {
                await taskToAwait();
                return;
            }
            catch (Exception e)
            {
                // IsInstanceOfType also matches subclasses of the given type.
                if (!exception.IsInstanceOfType(e))
                    throw;
            }

            // C# 5 cannot await inside a catch block, so the recovery step runs here. The second
            // attempt's exceptions are not filtered.
            await taskIfFailed();
            await taskToAwait();
        }

        public static async Task<T> RetryTask<T>(Func<Task<T>> taskToAwait, Func<Task> taskIfFailed, Type exception)
        {
            try
            {
                return await taskToAwait();
            }
            catch (Exception e)
            {
                if (!exception.IsInstanceOfType(e))
                    throw;
            }

            await taskIfFailed();
            return await taskToAwait();
        }
    }
}

namespace Rentevia.Common
{
    public partial class SHFileOperations
    {
        /// <summary>
        /// Copies the given list of files. A UI is shown that the user can
        /// interact with hence this is not suited for unattended operations.
        /// </summary>
        /// <param name="from">The from.</param>
        /// <param name="to">The target.</param>
        public static void CopyFiles(string from, string to)
        {
            var sourceStc = new FileOperationInfo
            {
                Owner = IntPtr.Zero,
                Operation = FO_Func.FO_COPY,
                SourcePaths = from + StringResolver.GetString(1650773673) + char.MinValue,
                DestinationPaths = to + char.MinValue,
                Flags = FILEOP_FLAGS.FOF_NOCONFIRMATION
            };

            var retval = SHFileOperation(ref sourceStc);

            if (retval != 0)
            {
                throw new CopyAbortedException(retval);
            }

            // Set when the user cancelled some files even though the call itself returned 0.
            if (sourceStc.AnyOperationsAborted)
            {
                throw new FilesSkippedException();
            }
        }

        #region WinAPI Interop

        [DllImport("shell32.dll", EntryPoint = "SHFileOperation", CharSet = CharSet.Unicode)]
        private static extern int SHFileOperation([In, Out] ref FileOperationInfo FileOp);

        /// <summary>
        /// Field order and packing must match the native shell structure, or the shell reads the
        /// wrong offsets.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 2)]
        private struct FileOperationInfo
        {
            public IntPtr Owner;

            public FO_Func Operation;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string SourcePaths;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string DestinationPaths;

            public FILEOP_FLAGS Flags;

            [MarshalAs(UnmanagedType.Bool)]
            public bool AnyOperationsAborted;

            public IntPtr NameMappings;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string ProgressTitle;
        }

        #endregion

        public class CopyAbortedException : Exception
        {
            public int ErrorCode;

            public CopyAbortedException(int errorCode)
            {
                ErrorCode = errorCode;
            }
        }

        public class FilesSkippedException : Exception
        {
        }
    }
}

// ReSharper disable InconsistentNaming
// ReSharper disable EnumUnderlyingTypeIsInt

namespace Rentevia.Common
{
    public static class StringUtils
    {
        /// <summary> Gets the numeric value for any string. </summary>
        /// <exception cref="ArgumentNullException">	
        /// Thrown when argumentofnullexception (argumentofnullexception) error 
        /// condition occurs. 
        /// </exception>
        /// <param name="value"> The value. </param>
        /// <returns> The numeric value. </returns>
        public static int GetNumericValue(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            var sum = 0;

            for (var i = 0; i < value.Length; i++)
            {
                // Example "ab": (97*31)^1 = 3006, (98*31)^0 = 3038, sum 6044. An empty string
                // gives 0, and overflow wraps since the sum is unchecked.
                var blah = (value[i] * 31) ^ (value.Length - (i + 1)); // for same strings in different pos prime numbers should help

                sum += blah;
            }

            return sum;
        }

        /// <summary> Determines whether the email is an valid email using Regex match. </summary>
        /// <exception cref="ArgumentNullException">	
        /// Thrown when argumentofnullexception (argumentofnullexception) error 
        /// condition occurs. 
        /// </exception>
        /// <param name="email"> The email. </param>
        /// <returns> true if valid email, false if not. </returns>
        public static bool IsValidEmail(string email)
        {
            if (email == null)
            {
                throw new ArgumentNullException("email");
            }

            const string RegexPattern = @"^(([^<>()[\]\\.,;:\s@""]+"
                                        + @"(\.[^<>()[\]\\.,;:\s@""]+)*)|("".+""))@"
                                        + @"((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}])|"
                                        + @"(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$";

            // Create a new Regex instance.
            var regEx = new Regex(RegexPattern, RegexOptions.IgnoreCase);

            return regEx.IsMatch(email);
        }

        /// <summary> Gets the human readable size-string. </summary>

        /// <param name="size"> The size in bytes. </param>
        /// <returns> The human size string. (e. g. 1073741824 to "1 GB")</returns>
        public static string GetHumanSizeString(ulong size)
        {
            var sizeSuffixes = new[] { "B", "KB", "MB", "GB" };

            var index = 0;
            double dSize = size;
            // Stops at GB, so larger sizes stay in GB. For example, 5 TB gives "5120 GB" and 1536
            // gives "1.5 KB".
            for (; dSize >= 1024 && index + 1 < sizeSuffixes.Length; index++, dSize /= 1024)
            {
            }

            // Uses the current culture, so the decimal separator can differ between machines.
            var result = string.Format("{0:0.##} {1}", dSize, sizeSuffixes[index]);
            return result;
        }

        public static string UnProtectString(string stringToUnprotect)
        {
            if (stringToUnprotect == null)
            {
                throw new ArgumentNullException("stringToUnprotect");
            }

            // Throws FormatException for bad base64 and CryptographicException when DPAPI cannot
            // unprotect the data.
            var unManagedString = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(stringToUnprotect), null, DataProtectionScope.CurrentUser));

            return unManagedString;
        }

        public static string ProtectString(string stringToProtect)
        {
            if (stringToProtect == null)
            {
                throw new ArgumentNullException("stringToProtect");
            }

            // Only the same Windows user can unprotect the result, and the null entropy must match
            // in UnProtectString.
            var bytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(stringToProtect), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Returns true if this string is an proper base64 string.
        /// This must be done because the parameter-less check does not throw exceptions and can result in empty strings if the input
        /// is faulty base64 data.
        /// </summary>
        public static bool IsBase64String(string stringToCheck)
        {
            if (stringToCheck == null)
            {
                throw new ArgumentNullException("stringToCheck");
            }

            stringToCheck = stringToCheck.Trim();
            // An empty or all-whitespace string passes, and at most three '=' are accepted at the
            // end.
            return (stringToCheck.Length % 4 == 0) && Regex.IsMatch(stringToCheck, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None);
        }
    }
}
namespace Rentevia.Common.Testing
{
    public static class RandomUtils
    {
        public static int GetRandomInt(int max)
        {
            // Each call makes a new clock-seeded Random, so calls in quick succession can repeat a
            // value. max is exclusive.
            var r = new Random();
            return r.Next(max);
        }
    }
}
namespace Rentevia.Common.Tracing
{
    using System.Diagnostics;

    public class TraceLogicalScope : IDisposable
    {
        private readonly TraceSource m_TraceSource;
        private readonly string m_LogicalName;

        public TraceLogicalScope(TraceSource traceSource, string logicalName)
        {
            if (traceSource == null)
            {
                throw new ArgumentNullException("traceSource");
            }

            if (string.IsNullOrEmpty(logicalName))
            {
                throw new ArgumentNullException("logicalName");
            }

            m_TraceSource = traceSource;
            m_LogicalName = logicalName;

            // Paired with the Stop event in Dispose. Create this in a using block so both always
            // appear.
            m_TraceSource.TraceEvent(TraceEventType.Start, 0, "Enter " + m_LogicalName);
        }

        public void Dispose()
        {
            // Each Dispose call writes another Stop event.
            m_TraceSource.TraceEvent(TraceEventType.Stop, 0, "Exit " + m_LogicalName);
        }
    }
}
