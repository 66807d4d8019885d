/*
 * Queues paths handed over on the command line and, on Invoke, opens Explorer for them. Enqueue
 * appends to one list held by the singleton. Invoke splits that list by whether each file name
 * passes IsRenteviaHeaderFilename, maps the paths through DecryptedPathProvider, and then either
 * selects an item or opens a folder. A FileNotFoundException makes it try to focus an existing
 * transient window instead, and the queue is emptied after every Invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Desktop;
using Rentevia.Desktop.IO;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Native;

namespace Rentevia.UI.WPF.CommandLine
{
	public class OpenEncryptedItemHandler
	{
		#region Fields

		private static readonly OpenEncryptedItemHandler instance = new OpenEncryptedItemHandler();
		/// <summary>
		/// Paths from several Enqueue calls build up here until the next Invoke reads and clears
		/// them.
		/// </summary>
		private readonly List<PhysicalPath> physicalPaths = new List<PhysicalPath>();

		#endregion

		#region Properties

		private OpenEncryptedItemHandler()
		{
		}

		public static OpenEncryptedItemHandler Instance
		{
			get
			{
				return instance;
			}
		}

		public bool HasEnqueued
		{
			get
			{
				return physicalPaths.Any();
			}
		}

		#endregion

		#region Functions

		public void Enqueue(params PhysicalPath[] physicalPaths)
		{
			this.physicalPaths.AddRange(physicalPaths);
		}

		private void FocusExistingTransientWindow()
		{
			// This reads the first queued path, so it works only while the queue is still filled.
			// Invoke calls it from its catch block, which runs before the finally block clears the
			// list.
			var parentAbsolute = physicalPaths.First().Absolute;
			var currentDirectory = Path.GetDirectoryName(parentAbsolute);
			var filenameWindowTitle = Path.GetFileName(parentAbsolute);
			DispatcherHelper.CheckBeginInvokeOnUI(delegate
				{
					if (MainWindow.TryFocusIfTransientWindowExists(currentDirectory, filenameWindowTitle))
					{
						return;
					}
				});
		}

		public void Invoke()
		{
			try
			{
				if (!physicalPaths.Any())
				{
					return;
				}

				var selectedFiles = physicalPaths
					.Where(a => FilenameHelper.IsRenteviaHeaderFilename(Path.GetFileName(a.Absolute)))
					.Select(pp => pp.DecryptedPathProvider())
					.ToVirtualPaths();

				var parents = physicalPaths
					.Where(a => !FilenameHelper.IsRenteviaHeaderFilename(Path.GetFileName(a.Absolute)))
					.ToVirtualPaths();

				// The ?? side runs only when no queued path is a header file. In that case parents
				// cannot be empty, because Invoke has already returned on an empty queue.
				var parent = selectedFiles.FirstOrDefault()?.Absolute ?? parents.First().Parent.Absolute;
				var selectedFileNames = parents.Select(pp => pp.DecryptedPathProvider()).ToArray();

				// Whenever any non-header path was queued, Explorer selects an item; otherwise it
				// opens the folder held in parent.
				if (selectedFileNames.Any())
				{
					// Explorer selects one item: the first.
					GeneralNative.OpenExplorerWithLogging(selectedFileNames.First().Absolute, true);
				}
				else
				{
					GeneralNative.OpenExplorerWithLogging(parent, false);
				}
			}
			catch (FileNotFoundException)
			{
				try
				{
					FocusExistingTransientWindow();
				}
				catch (Exception exc)
				{
					Log.CLI.Error(@"Expected problem occurred while focusing explorer.", exc);
				}
			}
			finally
			{
				physicalPaths.Clear();
			}
		}

		#endregion
	}
}
