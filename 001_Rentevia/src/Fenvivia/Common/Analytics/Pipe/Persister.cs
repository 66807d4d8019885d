/*
 * Persists each message passing through the pipe as one JSON line in a file before forwarding it
 * to the next receiver, so messages outlive the process. On construction the file is read back,
 * and lines that fail to deserialize are dropped from it. The surviving messages are held in
 * memory and forwarded ahead of the next new message. The file is kept to at most MaxItemCount
 * lines, trimmed from the front. When the data-processed event reports Processed or CannotProcess,
 * that many lines are removed from the front, and mElementsCount tracks the file's line count
 * across all these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Analytics.Pipe.Base;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Analytics.Pipe
{
    public class Persister<T> : AbstractMiddleWare<T, T>
    {
        private readonly CancellationToken mCancellable;
        private readonly String mFilePath;
        /// <summary>
        /// Messages recovered from the file at construction; cleared after the first pass that
        /// forwards them, so each is forwarded from memory only once.
        /// </summary>
        private readonly IList<T> mTransientMessages;
        /// <summary>
        /// Believed line count of the file. It starts at the recovered count because the
        /// constructor rewrites the file to hold exactly those lines, and every append and trim
        /// updates it.
        /// </summary>
        private int mElementsCount;
        private int mMaxItemCount;

        public Persister(IReceiver<T> nextReceiver, String filePath, int maxItemCount, CancellationToken cancellationToken) : base(nextReceiver)
        {
            // Batches reported as processed or unprocessable are removed from the file through
            // this handler.
            DataProcessedEventHandler += OnDataProcessed;
            mFilePath = filePath;

                Directory.CreateIfNotExists(Path.GetDirectoryName(mFilePath));
            MaxItemCount = maxItemCount;

            // Must run after mFilePath is set and the directory is created, because it reads and
            // then rewrites the file.
            mTransientMessages = ReadMessagesFromFile();

            mCancellable = cancellationToken;
            mElementsCount = mTransientMessages.Count;
        }

        public int MaxItemCount
        {
            get
            {
                return mMaxItemCount;
            }
            set
            {
                mMaxItemCount = value;
            }
        }

        /// <summary>
        /// Persisting comes first. If the write throws, the message is logged and neither it nor
        /// the recovered messages are forwarded. After cancellation the message stays only in the
        /// file. Recovered messages are forwarded before obj, so the next receiver sees them in
        /// file order.
        /// </summary>
        public override void Receive(T obj)
        {
            try
            {
                WriteMessageToFile(obj);
            }
            catch(Exception e)
            {
                Log.Analytics.Error($"Unknown exception while writing activity to file. Please report!", e);
                return;
            }

            if (mCancellable.IsCancellationRequested) return;

            SendTransientMessagesIfAny();

            Forward(obj);
        }

        private void SendTransientMessagesIfAny()
        {
            foreach (var message in mTransientMessages)
                Forward(message);
            mTransientMessages.Clear();
        }
        
        /// <summary>
        /// Removes the first amount lines, which are the oldest because writes append, and rewrites
        /// the rest. For example, 5 lines with amount 2 leaves the last 3 and sets mElementsCount
        /// to 3. A trailing newline is added only when something remains, so an emptied file stays
        /// zero-length and the next append starts on a fresh line.
        /// </summary>
        private void ContractFileDownToNumberOfElements(int amount)
        {
            var messages = File.ReadAllLines(mFilePath).Skip(amount)
                .ToList();
            var toWrite = string.Join(Environment.NewLine, messages);
            if (!String.IsNullOrWhiteSpace(toWrite)) toWrite += Environment.NewLine;
            File.WriteAllText(mFilePath, toWrite);
            mElementsCount = messages.Count;
        }

        private void WriteMessageToFile(T message)
        {
            // Type names are embedded so each line records the runtime type of the message.
            var jsonObj = JsonConvert.SerializeObject(message, Formatting.None, new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            });
            using (FileStream fileStream = File.Open(mFilePath, FileMode.OpenOrCreate, FileSystemRights.AppendData, FileShare.Read, FileFlags.None, FileAttributes.None))
            {
                fileStream.WriteLine(jsonObj);
                ++mElementsCount;
            }

            // With MaxItemCount 100 and 101 lines after this append, the oldest line is removed
            // and the count returns to 100. With a MaxItemCount of 0 or less, every write trims
            // one line.
            if (mElementsCount <= MaxItemCount) return;

            Log.Analytics.Warn($"File store has reached MaxItemCount ({mElementsCount}/{MaxItemCount}). Removing one item from the front.");
            ContractFileDownToNumberOfElements(1);
        }
        
        /// <summary>
        /// Returns an empty list when the file is missing, or when it cannot be read, in which case
        /// the file is left as it is. Otherwise each line is deserialized on its own, so a bad line
        /// costs only that message, and the file is rewritten with just the lines that parsed.
        /// </summary>
        private IList<T> ReadMessagesFromFile()
        {
            var messageList = new List<T>();
            if (!File.Exists(mFilePath)) return messageList;

            string[] lines;
            try
            {
                lines = File.ReadAllLines(mFilePath);
            }
            catch (Exception e)
            {
                Log.Analytics.Warn("Exception while reading file. Files with messages is corrupted, ignoring it. Will be overridden at next message write", e);
                return messageList;
            }

            var correctMessageLines = new List<string>();
            foreach (var line in lines)
            {
                var settings = new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.None
                };
                try
                {
                    var data = JsonConvert.DeserializeObject<T>(line, settings);
                    messageList.Add(data);
                    correctMessageLines.Add(line);
                }
                catch (Exception e)
                {
                    Log.Analytics.Warn($"Could not insert a message into the list", (line, e));
                }
            }

            // rewrite the file as only those messages which are correct json format should be kept
            var toWrite = string.Join(Environment.NewLine, correctMessageLines);
            if (!String.IsNullOrWhiteSpace(toWrite)) toWrite += Environment.NewLine;
            File.WriteAllText(mFilePath, toWrite);

            return messageList;
        }

        private void OnDataProcessed(Object sender, DataProcessedEventArgs e)
        {
            // Other status codes, such as TryAgainLater or Error, leave the lines in the file.
            if (e.StatusCode != AnalyticsStatusCode.Processed && e.StatusCode != AnalyticsStatusCode.CannotProcess) return;

            ContractFileDownToNumberOfElements(e.ElementsProcessed);
        }
    }
}
