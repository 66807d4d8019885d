using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fenvivia.Common.Logging
{
    /// <summary>
    /// Entry in a log file.
    /// </summary>
    public class LogFileEntry : ICopyable
    {
        /// <summary>
        /// Message, Data and Tag keep their raw values here, so null and empty stay distinct even
        /// though their getters return the same placeholder for both.
        /// </summary>
        private string _data;
        private string _message;
        private string _tag;
        private long _id;
        private DateTime _time;
        private int _threadId;
        private TimeSpan _duration;
        private object _dataObject;
        private LogFileEntryType _logType;
        private string _operationName;
        private string _fileUserContext;
        private string _handleUserContext;
        private string _path;
        private string _process;
        private string _userName;

        public LogFileEntry()
        {
            // DateTime.Now gives local time, so entries carry no UTC offset unless the caller
            // replaces Time.
            Time = DateTime.Now;
            // Stores the managed Id of the current thread.
            ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>
        /// Identifier for the log entry.
        /// </summary>
        public long Id
        {
            get => _id;
            set => _id = value;
        }

        /// <summary>
        /// Time when the log event appeared.
        /// </summary>
        public DateTime Time
        {
            get => _time;
            set => _time = value;
        }

        /// <summary>
        /// ID of the thread in which this log entry was written.
        /// </summary>
        public int ThreadId
        {
            get => _threadId;
            set => _threadId = value;
        }

        /// <summary>
        /// Duration for method execution.
        /// </summary>
        [JsonIgnore]
        public TimeSpan Duration
        {
            get => _duration;
            set => _duration = value;
        }

        /// <summary>
        /// Duration for method execution. Workaround for JsonClassConverter.
        /// </summary>
        [JsonProperty(PropertyName = "Duration")]
        public string DurationValue
        {
            get
            {
                // A zero duration is treated as unset, so the Duration key is written with a null
                // value.
                if (Duration == default(TimeSpan))
                {
                    return null;
                }
                else
                {
                    // TotalSeconds is truncated before the full TimeSpan text is added, so 90.5
                    // seconds becomes "90 (00:01:30.5000000)".
                    return $"{(int)Duration.TotalSeconds} ({Duration})";
                }
            }
        }

        /// <summary>
        /// Short description of the log entry.
        /// </summary>
        public string Message
            {
            // Null and empty both read as the placeholder, which is also what Serialize writes to
            // JSON.
            get => string.IsNullOrEmpty(_message) ? "[no message]" : _message;
            set => _message = value;
        }

        /// <summary>
        /// Extensive data added to the log entry.
        /// </summary>
        public string Data
        {
            get => string.IsNullOrEmpty(_data) ? "[no data]" : _data;
            set => _data = value;
        }

        /// <summary>
        /// Extensive data added to the log entry.
        /// </summary>
        [JsonIgnore]
        public object DataObject
        {
            // Ignored by Json.NET, so the object only reaches the output after Serialize has
            // turned it into Data.
            get => _dataObject;
            set => _dataObject = value;
        }

        /// <summary>
        /// Tag string to be able to search for similar entries.
        /// </summary>
        public string Tag
        {
            get => string.IsNullOrEmpty(_tag) ? "[no tag]" : _tag;
            set => _tag = value;
        }

        /// <summary>
        /// Type of the log, e.g. cloud business logic, file system operation etc.
        /// </summary>
        public LogFileEntryType Type
        {
            get => _logType;
            set => _logType = value;
        }

        #region Additional Eventlog columns
        public string OperationName
        {
            get => _operationName;
            set => _operationName = value;
        }

        public string FileUserContext
        {
            get => _fileUserContext;
            set => _fileUserContext = value;
        }

        public string HandleUserContext
        {
            get => _handleUserContext;
            set => _handleUserContext = value;
        }

        public string Path
        {
            get => _path;
            set => _path = value;
        }

        public string Process
        {
            get => _process;
            set => _process = value;
        }

        public string UserName
        {
            get => _userName;
            set => _userName = value;
        }
        #endregion

        public string Serialize()
        {
            // Serialize changes the entry: Data is overwritten and DataObject is cleared, so a
            // second call keeps the converted string instead of converting again.
            if (DataObject != null)
            {
                Data = Log.SerializeDataObfuscated(DataObject);
                DataObject = null;
            }

            // StringEnumConverter writes Type as its enum name rather than its number.
            return JsonConvert.SerializeObject(this, Formatting.None, new StringEnumConverter());
        }

        protected bool Equals(LogFileEntry other)
        {
            // Uses the backing fields, so an entry with a null message does not equal one with an
            // empty message. DataObject is not compared, which matches the hash.
            return string.Equals(_data, other._data) && string.Equals(_message, other._message) && string.Equals(_tag, other._tag) && _id == other._id && Time.Equals(other.Time) && ThreadId == other.ThreadId && Duration.Equals(other.Duration) && Type == other.Type &&
                string.Equals(OperationName, other.OperationName) && string.Equals(FileUserContext, other.FileUserContext) &&
                string.Equals(HandleUserContext, other.HandleUserContext) && string.Equals(Path, other.Path) && string.Equals(Process, other.Process) &&
                string.Equals(UserName, other.UserName);
        }

        public override int GetHashCode()
        {
            // The multiply-and-xor chain may overflow int, and unchecked lets it wrap instead of
            // throwing. Every field compared in Equals is mixed in here, so equal entries hash
            // alike.
            unchecked
            {
                var hashCode = _data != null ? _data.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (_message != null ? _message.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_tag != null ? _tag.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _id.GetHashCode();
                hashCode = (hashCode * 397) ^ Time.GetHashCode();
                hashCode = (hashCode * 397) ^ Duration.GetHashCode();
                hashCode = (hashCode * 397) ^ ThreadId;
                hashCode = (hashCode * 397) ^ (int)Type;
                hashCode = (hashCode * 397) ^ (OperationName != null ? OperationName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (FileUserContext != null ? FileUserContext.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (HandleUserContext != null ? HandleUserContext.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Path != null ? Path.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Process != null ? Process.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (UserName != null ? UserName.GetHashCode() : 0);
                return hashCode;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            // The same instance is equal to itself without any field comparison.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Needs the exact same runtime type, so a derived entry never equals a base
            // LogFileEntry even when every field matches.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((LogFileEntry)obj);
        }

        /// <summary>
        /// MemberwiseClone copies each field, so reference fields such as DataObject point to the
        /// same object as in the source. The cast throws if T is not LogFileEntry or one of its
        /// base types.
        /// </summary>
        public T DeepCopy<T>() where T : class => (T)MemberwiseClone();
    }
}
