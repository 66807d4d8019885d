namespace Fenvivia.Common.Cryptography
{
    using System.Text;

    using Rentevia.Core.Annotations;

    
    /// <summary>
    /// A portable wrapper for .Net platform specific implementations.
    /// </summary>
    public class Random
    {
        /// <summary>
        /// Gets or sets the platform specific implementation singleton.
        /// </summary>
        /// <value>The platform specific implementation singleton.</value>
        public static AbstractRandom Implementation { get; set; }

        /// <summary>
        /// Gets the specified amount of random byte values.
        /// </summary>
        /// <returns>The bytes.</returns>
        /// <param name="length">The amount of random byte values to return.</param>
        public static byte[] GetBytes(int length)
        {
            return Implementation.GetBytes(length);
        }

        /// <summary>
        /// Gets the specified amount of random string values.
        /// </summary>
        /// <returns>The bytes.</returns>
        /// <param name="length">The amount of random characters to return.</param>
        [NotNull]
        public static string GetString(int length, bool specialChars = false)
        {
            // 38 characters, or 53 with specialChars.
            var allowedChars = "@ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789+";
            if (specialChars)
            {
                allowedChars += "/()=?!%$<>#*._-";
            }

            var stringBuilder = new StringBuilder(length);

            // Largest multiple of the alphabet size not above 256: 256 / 38 = 6, so max = 228;
            // with 53 characters max = 212.
            var max = (256 / allowedChars.Length) * allowedChars.Length;

            // Runs until exactly length characters are kept; a length of zero or less returns an
            // empty string.
            while (stringBuilder.Length < length)
            {
                var randomByte = Implementation.GetBytes(1)[0];
                // Bytes at or above max are rejected so each character is equally likely; taking
                // every byte modulo the size would favour the first characters.
                if (randomByte < max)
                {
                    stringBuilder.Append(allowedChars[randomByte % allowedChars.Length]);
                }
            }

            return stringBuilder.ToString();
        }
    }
}
