/*
 * Carries the reason, the directory flag and the affected paths that FileCacheHelper.Invalidate
 * passes to each registered delegate.
 */
using System;

namespace Fenvivia.Common.IO
{
	public class FileCacheItemInvalidatedEventArgs : EventArgs
	{
		public FileCacheItemInvalidatedReason Reason;
		public bool? IsDirectory;
		public string[] PhysicalPaths;

		public FileCacheItemInvalidatedEventArgs(FileCacheItemInvalidatedReason reason, bool? isDirectory, string[] physicalPaths)
		{
			Reason = reason;
			IsDirectory = isDirectory;
			PhysicalPaths = physicalPaths;
		}
	}
}
