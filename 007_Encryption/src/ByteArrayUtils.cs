/*
 * Compares two byte arrays element by element, returning true for the same reference or equal
 * length and contents, and throwing when either is null.
 */
using System;
using System.Security.Cryptography;

internal static class ByteArrayUtils
{
    internal static bool AreEqual(byte[] left, byte[] right)
    {
        if (left == null || right == null)
            throw new ArgumentNullException();

        if (left == right)
            return true;

        if (left.Length != right.Length)
            return false;

        for (int i = 0; i < left.Length; i++)
        { 
            if (left[i] != right[i])
                return false;
        }

        return true;
    }
}
