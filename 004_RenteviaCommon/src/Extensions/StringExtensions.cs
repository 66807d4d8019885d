/*
 * Converts text to bytes with Encoding.Default, and converts strings to and from the Base4K form
 * through byte-array extensions and PackedUtf8Codec.
 */
using System.Text;

namespace Rentevia.Common.Extensions
{
	public static class StringExtensions
	{
		public static byte[] GetBytes(this string str)
		{
			// Encoding.Default depends on the runtime and system, so the bytes can differ between
			// machines.
			return Encoding.Default.GetBytes(str);
		}

		public static string AsBase4KString(this string standardString)
		{
			return standardString.GetBytes().ToBase4KString();
		}

		public static string AsUnicodeString(this string base4KString)
		{
			return base4KString.FromBase4KString().GetString();
		}

		public static byte[] FromBase4KString(this string encoded)
		{
			// Base4K text is read as UTF-8, the same way IsBase4KString reads it.
			byte[] bytes = Encoding.UTF8.GetBytes(encoded);
			return PackedUtf8Codec.Unpack(bytes);
		}

		public static bool IsBase4KString(this string encoded)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(encoded);
			return bytes.IsBase4KEncoded();
		}
	}
}
