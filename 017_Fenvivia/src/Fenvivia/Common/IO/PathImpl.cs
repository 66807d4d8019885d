/*
 * Path helpers for network detection and temporary names; each temporary name joins the system
 * temp folder, a fixed prefix and a random part.
 */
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
				// Any failure while inspecting the drive is treated as a network drive.
				return true;
			}
		}

		public string CreateTempDirectory()
		{
			var temp = Path.Combine(System.IO.Path.GetTempPath(), Strings.RenteviaTempDirectory + Guid.NewGuid());
			// Draws new GUID names until one does not exist, then creates that directory.
			while (Directory.Exists(temp))
				temp = Path.Combine(System.IO.Path.GetTempPath(), Strings.RenteviaTempDirectory + Guid.NewGuid());

			Directory.Create(temp);

			return temp;
		}

		public string CreateTempFile()
		{
			return System.IO.Path.GetTempFileName();
		}

		public string GetTempFilePath()
		{
			var path = Path.Combine(System.IO.Path.GetTempPath(),
				Strings.RenteviaTempDirectory + System.IO.Path.GetRandomFileName());
			// Only returns a free name; unlike CreateTempFile, nothing is created on disk.
			while (File.Exists(path))
			{
				path = Path.Combine(System.IO.Path.GetTempPath(),
					Strings.RenteviaTempDirectory + System.IO.Path.GetRandomFileName());
			}

			return path;
		}
	}
}
