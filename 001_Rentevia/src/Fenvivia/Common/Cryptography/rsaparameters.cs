using System.Linq;

namespace Fenvivia.Common.Cryptography
{
    public struct RSAParameters
    {
        public byte[] PrivateExponent;

        public byte[] PrimeExponentP;

        public byte[] PrimeExponentQ;

        public byte[] Exponent;

        public byte[] InverseQ;

        public byte[] Modulus;

        public byte[] PrimeP;

        public byte[] PrimeQ;

        /// <summary>
        /// Compares each part by content, not by reference, so separate copies of one key are
        /// equal. Stops at the first part that differs.
        /// </summary>
        public bool Equals(RSAParameters other)
        {
            return ByteArraysEqual(PrivateExponent, other.PrivateExponent) && ByteArraysEqual(PrimeExponentP, other.PrimeExponentP) && ByteArraysEqual(PrimeExponentQ, other.PrimeExponentQ) && ByteArraysEqual(Exponent, other.Exponent) && ByteArraysEqual(InverseQ, other.InverseQ) && ByteArraysEqual(Modulus, other.Modulus) && ByteArraysEqual(PrimeP, other.PrimeP) && ByteArraysEqual(PrimeQ, other.PrimeQ);
        }

        public override int GetHashCode()
        {
            return (((((((PrivateExponent != null ? PrivateExponent.GetHashCode() : 0) * 397 ^ (PrimeExponentP != null ? PrimeExponentP.GetHashCode() : 0)) * 397 ^ (PrimeExponentQ != null ? PrimeExponentQ.GetHashCode() : 0)) * 397 ^ (Exponent != null ? Exponent.GetHashCode() : 0)) * 397 ^ (InverseQ != null ? InverseQ.GetHashCode() : 0)) * 397 ^ (Modulus != null ? Modulus.GetHashCode() : 0)) * 397 ^ (PrimeP != null ? PrimeP.GetHashCode() : 0)) * 397 ^ (PrimeQ != null ? PrimeQ.GetHashCode() : 0);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Null and anything other than a boxed RSAParameters never compare equal.
            if (obj is RSAParameters)
            {
                var other = (RSAParameters)obj;
                return Equals(other);
            }
            return false;
        }

        /// <summary>
        /// Two nulls count as equal, but null never matches an array, even an empty one. Arrays
        /// match only with the same length and the same bytes in the same order.
        /// </summary>
        private bool ByteArraysEqual(byte[] a, byte[] b)
        {
            if (a != null)
            {
                return b != null && a.SequenceEqual(b);
            }
            return b == null;
        }

        /// <summary>
        /// Uses the content comparison, not array references.
        /// </summary>
        public static bool operator == (RSAParameters left, RSAParameters right)
        {
            return left.Equals(right);
        }

        public static bool operator != (RSAParameters left, RSAParameters right)
        {
            return !(left == right);
        }
    }
}
