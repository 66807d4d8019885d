using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using Newtonsoft.Json;

namespace Fenvivia.Common.Logging
{
    /// <summary>
    /// The application log: one instance per area (Log.Core, Log.FileSystem, …). Nothing is written
    /// until Enabled is set. Each entry is a LogFileEntry, serialized as one JSON line and handed to
    /// the trace listeners of System.Diagnostics.Trace.
    /// </summary>
    public sealed class Log
    {
        public const string FileTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

        private static long _lastId;

        public static readonly Log Activity = new Log(nameof(Activity));
        public static readonly Log Analytics = new Log(nameof(Analytics));
        public static readonly Log AppInfo = new Log(nameof(AppInfo));
        public static readonly Log Browser = new Log(nameof(Browser));
        public static readonly Log CLI = new Log(nameof(CLI));
        public static readonly Log Core = new Log(nameof(Core));
        public static readonly Log FileCache = new Log(nameof(FileCache));
        public static readonly Log FileSystem = new Log(nameof(FileSystem));
        public static readonly Log MobileLocation = new Log(nameof(MobileLocation));
        public static readonly Log Navigation = new Log(nameof(Navigation));
        public static readonly Log Network = new Log(nameof(Network));
        public static readonly Log Pipe = new Log(nameof(Pipe));
        public static readonly Log Protection = new Log(nameof(Protection));
        public static readonly Log ProviderDetection = new Log(nameof(ProviderDetection));
        public static readonly Log PublicLink = new Log(nameof(PublicLink));
        public static readonly Log RefreshUser = new Log(nameof(RefreshUser));
        public static readonly Log RX = new Log(nameof(RX));
        public static readonly Log Settings = new Log(nameof(Settings));
        public static readonly Log UI = new Log(nameof(UI));
        public static readonly Log Volume = new Log(nameof(Volume));
        public static readonly Log VolumeWatcher = new Log(nameof(VolumeWatcher));

        private readonly string _tag;

        private Log(string tag)
        {
            _tag = tag;
        }

        /// <summary>
        /// Switches logging on or off for every area.
        /// </summary>
        public static bool Enabled { get; set; }

        /// <summary>
        /// With logging on, file operations are also logged before they run, not only after.
        /// </summary>
        public static bool EagerLogging { get; set; }

        public static JsonSerializerSettings SerializerSettings { get; } = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Include,
            DefaultValueHandling = DefaultValueHandling.Include,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        private static readonly JsonSerializerSettings ObfuscatedSerializerSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Include,
            DefaultValueHandling = DefaultValueHandling.Include,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        }.ObfuscationAware();

        public bool IsEnabled => Enabled;

        public void Verbose(string message, params object[] args) => Write(LogFileEntryType.Verbose, message, args);

        public void Info(string message, params object[] args) => Write(LogFileEntryType.Info, message, args);

        public void Warn(string message, params object[] args) => Write(LogFileEntryType.Warn, message, args);

        public void Error(string message, params object[] args) => Write(LogFileEntryType.Error, message, args);

        public void Info(Exception exception) => Write(LogFileEntryType.Info, ExceptionToString(exception), null);

        public void Warn(Exception exception) => Write(LogFileEntryType.Warn, ExceptionToString(exception), null);

        public void Error(Exception exception) => Write(LogFileEntryType.Error, ExceptionToString(exception), null);

        /// <summary>
        /// The data is not formatted into the message: it is stored beside it, masked.
        /// </summary>
        public void InfoWithData(string message, params object[] data) => WriteWithData(LogFileEntryType.Info, message, data);

        public void WarnWithData(string message, params object[] data) => WriteWithData(LogFileEntryType.Warn, message, data);

        public void ErrorWithData(string message, params object[] data) => WriteWithData(LogFileEntryType.Error, message, data);

        /// <summary>
        /// One entry per file system request of the virtual drive.
        /// </summary>
        public void FileOp(string process, string operationName, string path, object handleInfo, string handleUserContext, string userName, DateTime startTime, TimeSpan duration, string details)
        {
            if (!IsEnabled)
            {
                return;
            }

            Write(new LogFileEntry
            {
                Type = LogFileEntryType.FileOperationInfo,
                Message = details,
                Process = process,
                OperationName = operationName,
                Path = path,
                FileUserContext = handleInfo?.ToString(),
                HandleUserContext = handleUserContext,
                UserName = userName,
                Time = startTime == default(DateTime) ? DateTime.Now : startTime,
                Duration = duration
            });
        }

        public static string ExceptionToString(Exception exception) => exception?.ToString() ?? "null";

        /// <summary>
        /// Members marked [Sensitive] are written masked.
        /// </summary>
        public static string SerializeDataObfuscated(object data) => JsonConvert.SerializeObject(data, ObfuscatedSerializerSettings);

        /// <summary>
        /// A copy of the parameters in which the values of the given keys are masked.
        /// </summary>
        public static Dictionary<string, string> Obfuscate(Dictionary<string, string> parameters, string[] keysToObfuscate)
        {
            return parameters.ToDictionary(p => p.Key, p => keysToObfuscate.Contains(p.Key, StringComparer.OrdinalIgnoreCase) ? p.Value.ToObfuscatedString() : p.Value);
        }

        private void Write(LogFileEntryType type, string message, object[] args)
        {
            if (!IsEnabled)
            {
                return;
            }

            Write(new LogFileEntry { Type = type, Message = Format(message, args) });
        }

        private void WriteWithData(LogFileEntryType type, string message, object[] data)
        {
            if (!IsEnabled)
            {
                return;
            }

            Write(new LogFileEntry { Type = type, Message = message, DataObject = data != null && data.Length == 1 ? data[0] : data });
        }

        private void Write(LogFileEntry entry)
        {
            entry.Id = Interlocked.Increment(ref _lastId);
            entry.Tag = _tag;
            Trace.WriteLine(entry.Serialize());
        }

        /// <summary>
        /// A message whose placeholders do not fit its arguments gets them appended instead.
        /// </summary>
        private static string Format(string message, object[] args)
        {
            if (args == null || args.Length == 0)
            {
                return message;
            }

            try
            {
                return string.Format(message ?? string.Empty, args);
            }
            catch (FormatException)
            {
                return message + " " + string.Join(", ", args);
            }
        }
    }
}
