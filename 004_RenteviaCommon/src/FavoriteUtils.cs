/*
 * Creates or deletes a shell shortcut to a drive path through the WScript shell COM object. Both
 * methods do nothing when BelowVista is true, and they trace and swallow every exception.
 * GetFileName gives both methods the same location.
 */
using System;
using System.IO;
using Rentevia.Common.IO;
using Rentevia.Common.Tracing;
using IWshRuntimeLibrary;

namespace Rentevia.Common
{
	public static class FavoriteUtils
	{
		public static void AddWindowsExplorerFavorite(string drivePath)
		{
			if (EnvironmentUtils.BelowVista)
			{
				return;
			}
			try
			{
				string entryAssemblyExeFile = EnvironmentUtils.GetEntryAssemblyExeFile();
				string fileName = FavoriteUtils.GetFileName();
				// Late-bound: the COM type is found by a CLSID that is read from StringResolver.
				WshShell wshShell = (WshShell)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(StringResolver.GetString(1650773488))));
				IWshShortcut shortcut = (IWshShortcut)wshShell.CreateShortcut(fileName);
				shortcut.TargetPath = drivePath;
				// The shortcut uses the running program's executable as its icon.
				shortcut.IconLocation = new FileInfo(entryAssemblyExeFile).FullName;
				shortcut.Save();
			}
			catch (Exception exception)
			{
				TraceConfig.Default.TraceException(exception, 0);
			}
		}

		private static string GetFileName()
		{
			// The shortcut goes into the parent directory of the Favorites folder, not into
			// Favorites itself.
			string path = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Favorites));
			string text = IOUtils.Combine(path, StringResolver.GetString(1650773453));
			return text;
		}

		public static void RemoveWindowsExplorerFavorite()
		{
			if (EnvironmentUtils.BelowVista)
			{
				return;
			}
			try
			{
				string fileName = FavoriteUtils.GetFileName();
				if (System.IO.File.Exists(fileName))
				{
					System.IO.File.Delete(fileName);
				}
			}
			catch (Exception exception)
			{
				TraceConfig.Default.TraceException(exception, 0);
			}
		}
	}
}
