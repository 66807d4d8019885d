/*
 * Holds RSA key components as byte arrays and gives the struct value equality. Two instances are
 * equal when each component matches byte for byte or is null on both sides, and the hash is built
 * from the array contents so equal instances hash alike.
 */
using System.Linq;

namespace Fenvivia.Common.Cryptography
{
    public struct RSAParameters
    {
        public byte[] D;

        public byte[] DP;

        public byte[] DQ;

        public byte[] Exponent;

        public byte[] InverseQ;

        public byte[] Modulus;

        public byte[] P;

        public byte[] Q;

        public bool Equals(RSAParameters other)
        {
            // All eight components must match, and the check stops at the first mismatch.
            return ByteArraysEqual(D, other.D) && ByteArraysEqual(DP, other.DP) && ByteArraysEqual(DQ, other.DQ) && ByteArraysEqual(Exponent, other.Exponent) && ByteArraysEqual(InverseQ, other.InverseQ) && ByteArraysEqual(Modulus, other.Modulus) && ByteArraysEqual(P, other.P) && ByteArraysEqual(Q, other.Q);
        }

        public override int GetHashCode()
        {
            // Each step multiplies by 397 and XORs in the next array's hash; overflow wraps
            // silently in the default unchecked context.
            return ((((((ByteArrayHashCode(D) * 397 ^ ByteArrayHashCode(DP)) * 397 ^ ByteArrayHashCode(DQ)) * 397 ^ ByteArrayHashCode(Exponent)) * 397 ^ ByteArrayHashCode(InverseQ)) * 397 ^ ByteArrayHashCode(Modulus)) * 397 ^ ByteArrayHashCode(P)) * 397 ^ ByteArrayHashCode(Q);
        }

        /// <summary>
        /// Hashes the bytes, not the array reference, so copies that Equals matches hash alike.
        /// </summary>
        private static int ByteArrayHashCode(byte[] a)
        {
            // Example: {1,2} gives (17*31+1)*31+2 = 16370, while null gives 0.
            return a != null ? a.Aggregate(17, (hash, b) => hash * 31 + b) : 0;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // A boxed RSAParameters is unboxed here; any other type is unequal.
            if (obj is RSAParameters)
            {
                var other = (RSAParameters)obj;
                return Equals(other);
            }
            return false;
        }

        private bool ByteArraysEqual(byte[] a, byte[] b)
        {
            if (a != null)
            {
                // SequenceEqual also fails on differing lengths.
                return b != null && a.SequenceEqual(b);
            }
            return b == null;
        }

        public static bool operator == (RSAParameters left, RSAParameters right)
        {
            return left.Equals(right);
        }

        public static bool operator != (RSAParameters left, RSAParameters right)
        {
            // Defined through == so the two operators never disagree.
            return !(left == right);
        }
    }
}
