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

        /// <summary>
        /// Compares each part by content, not by reference, so separate copies of one key are
        /// equal. Stops at the first part that differs.
        /// </summary>
        public bool Equals(RSAParameters other)
        {
            return ByteArraysEqual(D, other.D) && ByteArraysEqual(DP, other.DP) && ByteArraysEqual(DQ, other.DQ) && ByteArraysEqual(Exponent, other.Exponent) && ByteArraysEqual(InverseQ, other.InverseQ) && ByteArraysEqual(Modulus, other.Modulus) && ByteArraysEqual(P, other.P) && ByteArraysEqual(Q, other.Q);
        }

        public override int GetHashCode()
        {
            return (((((((D != null ? D.GetHashCode() : 0) * 397 ^ (DP != null ? DP.GetHashCode() : 0)) * 397 ^ (DQ != null ? DQ.GetHashCode() : 0)) * 397 ^ (Exponent != null ? Exponent.GetHashCode() : 0)) * 397 ^ (InverseQ != null ? InverseQ.GetHashCode() : 0)) * 397 ^ (Modulus != null ? Modulus.GetHashCode() : 0)) * 397 ^ (P != null ? P.GetHashCode() : 0)) * 397 ^ (Q != null ? Q.GetHashCode() : 0);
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
