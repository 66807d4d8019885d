using System;

namespace Fenvivia.Common
{
    public static class CommonUtils
    {
        /// <summary>
        /// A new array with length bytes of source from offset on.
        /// </summary>
        public static byte[] CopyByteArrayTo(byte[] source, int offset, int length)
        {
            var result = new byte[length];
            Buffer.BlockCopy(source, offset, result, 0, length);
            return result;
        }

        public static void CopyByteArrayTo(byte[] source, int sourceOffset, int length, byte[] target, int targetOffset)
        {
            Buffer.BlockCopy(source, sourceOffset, target, targetOffset, length);
        }

        public static byte[] Combine(params byte[][] arrays)
        {
            var length = 0;
            foreach (var array in arrays)
            {
                length += array.Length;
            }

            var result = new byte[length];
            var offset = 0;
            foreach (var array in arrays)
            {
                Buffer.BlockCopy(array, 0, result, offset, array.Length);
                offset += array.Length;
            }

            return result;
        }

        /// <summary>
        /// Whole seconds since 1970-01-01 UTC; a local time is converted to UTC first.
        /// </summary>
        public static int DateTimeToUnixTimestamp(DateTime dateTime)
        {
            return (int)(dateTime.ToUniversalTime() - UnixEpoch).TotalSeconds;
        }

        public static DateTime UnixTimeStampToDateTime(int unixTimeStamp)
        {
            return UnixEpoch.AddSeconds(unixTimeStamp).ToLocalTime();
        }

        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    }
}
