/*
 * Acts as a durable buffer. Each received item is appended to a file as one JSON line with type
 * names before being forwarded. Lines are removed from the front when the final stage reports
 * Processed or CannotProcess for that many elements. At construction the file is loaded,
 * unparsable lines are dropped and the rest rewritten, and those entries are forwarded once ahead
 * of the first new item. _itemCount follows the number of lines, and the file never keeps more
 * than MaxItemCount of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Analytics.Pipe.Base;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using File = Fenvivia.Common.IO.File;

namespace Fenvivia.Common.Analytics.Pipe
{
	public class Persister<T> : AbstractMiddleWare<T, T>
	{
		private readonly CancellationToken _cancellationToken;
		private readonly string _filePath;
		private readonly IList<T> _lastSessionEntries;
		private int _itemCount;

		public int MaxItemCount { get; set;}

		public Persister(IReceiver<T> nextReceiver, string filePath, int maxItemCount, CancellationToken cancellationToken) : base(nextReceiver)
		{
			DataProcessedEventHandler += HandleDataProcessedEvent;
			_filePath = filePath;
			// The directory must exist before LoadFromFile or any later append touches the file.
			Directory.CreateIfNotExists(Path.GetDirectoryName(_filePath));
			MaxItemCount = maxItemCount;
			_lastSessionEntries = LoadFromFile();
			_cancellationToken = cancellationToken;
			// Matches the file as LoadFromFile just rewrote it, holding only lines that parsed.
			_itemCount = _lastSessionEntries.Count;
		}

		public override void Receive(T obj)
		{
			try
			{
				// If saving fails, the item is neither stored nor forwarded.
				SaveToFile(obj);
			}
			catch (Exception e)
			{
				Log.Analytics.Error("Persister - Couldn't save obj to file");
				Log.Analytics.Error(e);
				return;
			}
			// After cancellation the item stays only in the file, ready to be loaded on the next
			// construction.
			if (_cancellationToken.IsCancellationRequested)
			{
				return;
			}
			// Earlier entries go first and only once, because the list is then cleared;
			// front-of-file deletion relies on acknowledgements following the order in which lines
			// were written.
			ForwardOldEntries();
			Forward(obj);
		}

		private void ForwardOldEntries()
		{
			foreach (var entry in _lastSessionEntries)
			{
				Forward(entry);
			}
			_lastSessionEntries.Clear();
		}

		private void DeleteN(int n)
		{
			var linesToKeep = File.ReadAllLines(_filePath).Skip(n).ToList();
			var content = string.Join(Environment.NewLine, linesToKeep);
			if (!string.IsNullOrWhiteSpace(content))
			{
				content += Environment.NewLine;
			}
			File.WriteAllText(_filePath, content);
			_itemCount = linesToKeep.Count();
		}

		private void SaveToFile(T obj)
		{
			// Type names are written so LoadFromFile, using the same setting, can rebuild the
			// runtime types.
			var json = JsonConvert.SerializeObject(obj, Formatting.None, new JsonSerializerSettings {TypeNameHandling = TypeNameHandling.All});
			using (var fileStream = File.Open(_filePath, FileMode.Append, FileSystemRights.AppendData))
			{
				fileStream.WriteLine(json);
				_itemCount++;
			}

			// With MaxItemCount 100, appending a 101st line deletes the first line and brings the
			// count back to 100.
			if (_itemCount > MaxItemCount)
			{
				Log.Analytics.Warn($"Item count is bigger than max item count: {_itemCount} >= {MaxItemCount}");
				DeleteN(1);
			}
		}

		private IList<T> LoadFromFile()
		{
			var entries = new List<T>();
			if (!File.Exists(_filePath))
			{
				return entries;
			}

			string[] content;
			try
			{
				content = File.ReadAllLines(_filePath);
			}
			catch (Exception e)
			{
				Log.Analytics.Warn("Persister - Couldn't read file");
				Log.Analytics.Warn(e);
				return entries;
			}

			var successfulParsedLines = new List<string>();
			foreach (var json in content)
			{
				var settings = new JsonSerializerSettings {TypeNameHandling = TypeNameHandling.All};
				try
				{
					entries.Add(JsonConvert.DeserializeObject<T>(json, settings));
					successfulParsedLines.Add(json);
				}
				catch (Exception e)
				{
					Log.Analytics.WarnWithData("Persister - Couldn't parse line", json);
					Log.Analytics.Warn(e);
				}
			}
			// remove all lines, that are incorrect
			var toWrite = string.Join(Environment.NewLine, successfulParsedLines);
			if (!string.IsNullOrWhiteSpace(toWrite))
			{
				toWrite += Environment.NewLine;
			}
			// Always rewrites the file, dropping bad lines and leaving one trailing newline when
			// any lines remain.
			File.WriteAllText(_filePath, toWrite);
			return entries;
		}

		private void HandleDataProcessedEvent(object sender, DataProcessedEventArgs args)
		{
			if (args.StatusCode != AnalyticsStatusCode.Processed && args.StatusCode != AnalyticsStatusCode.CannotProcess)
			{
				return;
			}
			// ElementsProcessed can be a whole batch, so this many leading lines are removed at
			// once.
			DeleteN(args.ElementsProcessed);
		}
	}
}
