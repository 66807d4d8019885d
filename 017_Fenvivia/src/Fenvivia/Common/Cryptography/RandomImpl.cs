/*
 * Produces cryptographically random bytes; each call creates a new RNG provider, fills an array of
 * the requested length, and disposes the provider.
 */
using System.Security.Cryptography;

namespace Fenvivia.Common.Cryptography
{
	internal class RandomImpl : AbstractRandom
	{
		#region Fields

		#endregion

		#region Methods

		public override byte[] GetBytes(int length)
		{
			// A length of zero returns an empty array; a negative length makes the array
			// allocation throw.
			byte[] data = new byte[length];

			RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
			rng.GetBytes(data);
			rng.Dispose();

			return data;
		}

		#endregion
	}
}
