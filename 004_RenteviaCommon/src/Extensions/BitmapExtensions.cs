/*
 * Converts a System.Drawing bitmap to a WPF BitmapImage by saving it as PNG into memory and
 * decoding that stream.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace Rentevia.Common.Extensions
{
	public static class BitmapExtensions
	{
		public static BitmapImage ToBitmapImage(this Bitmap bitmap)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				bitmap.Save(memoryStream, ImageFormat.Png);
				memoryStream.Position = 0L;
				BitmapImage result = new BitmapImage();
				result.BeginInit();
				result.StreamSource = memoryStream;
				// OnLoad decodes everything during EndInit, so the stream can be disposed when the
				// method returns.
				result.CacheOption = BitmapCacheOption.OnLoad;
				result.EndInit();
				return result;
			}
		}
	}
}
