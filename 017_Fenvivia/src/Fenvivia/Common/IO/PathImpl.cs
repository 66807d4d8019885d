using System;

namespace Fenvivia.Common.IO
{
	public class PathImpl : IPath
	{
		public bool IsNetworkDrive(string path)
		{
			try
			{
				return Path.IsUncDrive(path) || new System.IO.DriveInfo(path).DriveType == System.IO.DriveType.Network;
			}
			catch (Exception)
			{
				// Any failure to determine the drive type is treated as a network drive.
				return true;
			}
		}
	}
}
