/*
 * Produces a 64-bit token derived from this assembly's identity and metadata, and returns 0 to
 * callers outside the assembly. ComputeIntegrityToken checks the calling assembly and one stack
 * frame, then asks the shared TeaState for its stored value. While that value deciphers to 0, the
 * token is built from the public key token, the assembly name and two metadata-derived integers,
 * hashed to 64 bits and enciphered back into TeaState for later calls. TeaState keeps the value
 * only in enciphered form and repeats the caller checks itself. The SeedPart classes build one of
 * the integers by chaining TokenMixer functions over type metadata tokens.
 */
#region
using System;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
#endregion

internal static class AssemblyIntegrityGuard
{
  private static TeaState _random = new TeaState();

  #region Methods

  #region ComputeIntegrityToken()

  /*
   * returns a token computed from the identity and metadata of this assembly
   * returns 0L if not called from within this assembly
   */
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static long ComputeIntegrityToken()
  {
    // GetCallingAssembly names the immediate caller, which is why NoInlining is needed; if
    // inlining were allowed, the reported caller could change.
    if (System.Reflection.Assembly.GetCallingAssembly() != typeof(AssemblyIntegrityGuard).Assembly || !IsCallerTrusted())
      return 0L;

    // Serializes the decipher, compute and encipher steps, so concurrent first calls cannot
    // interleave writes to the two state fields.
    lock(_random)
    {
			long num = _random.Decipher();
      // Zero means not yet computed. When Encipher's checks pass, the constructor stores an
      // enciphered 0, and that deciphers back to 0 until a result is stored.
      if (num == 0L)
      {
        // compute hash of this assembly
        Assembly thisAssembly = Assembly.GetExecutingAssembly();

        List<byte> toHash = new List<byte>();

        AssemblyName assemblyName;
        try
        {
          assemblyName = thisAssembly.GetName();
        }
        catch
        {
          // Falls back to parsing FullName when GetName throws.
          assemblyName = new AssemblyName(thisAssembly.FullName);
        }

        // add assembly public key token
        byte[] publicKey = assemblyName.GetPublicKeyToken();
        // An empty token, as on an unsigned assembly, is treated as absent, so only the name and
        // the two integers are hashed.
        if (publicKey != null && publicKey.Length == 0)
        {
          publicKey = null;
        }

        if (publicKey != null)
        {
          toHash.AddRange(publicKey);
        }

        // add assembly name
        toHash.AddRange(Encoding.Unicode.GetBytes(assemblyName.Name));

        // add method tokens
        int methodToken = MetadataToken(typeof(AssemblyIntegrityGuard));
        // Reaches ComputeFourthSeed, ComputeThirdSeed, ComputeSixthSeed, ComputeFirstSeed and
        // ComputeSecondSeed in turn. ComputeSecondSeed uses only metadata tokens, so the recursion
        // ends there.
        int methodToken2 = SeedPartFive.ComputeFifthSeed();
        // Interleaves the two integers in a fixed order: bits 16-23 of the first, 24-31 of the
        // second, 0-7 of each, 24-31 of the first, 16-23 of the second, then 8-15 of each.
        toHash.Add((byte) (methodToken >> 16));
        toHash.Add((byte) (methodToken2 >> 24));
        toHash.Add((byte) methodToken);
        toHash.Add((byte) methodToken2);
        toHash.Add((byte) (methodToken >> 24));
        toHash.Add((byte) (methodToken2 >> 16));
        toHash.Add((byte) (methodToken >> 8));
        toHash.Add((byte) (methodToken2 >> 8));
        
        // compute a hash from the collected bytes
        int toHashLength = toHash.Count;
        
        ulong hm = 0;
        
        // Each byte is mixed in and then zeroed. For example, a first byte 0x41 gives hm 0x41,
        // then 0x4100041 after the shift-add, then 0x4104141 after the shift-xor.
        for (int i = 0; i != toHashLength; i++)
        {
          hm += toHash[i];
          hm += hm << 20;
          hm ^= hm >> 12;
          toHash[i] = 0;
        }

        // A final shift-add and shift-xor pass spreads the bits of the last bytes across the whole
        // 64-bit value.
        hm += hm << 6;
        hm ^= hm >> 22;
        hm += hm << 30;

        num = (long)hm;

        num ^= -9061462580627416186L; // in case of a init to zero situation
       
        _random.Encipher(num);
      }
      return num;
    }
  }
  #endregion

  #region security

  #region MethodAccessCheck
  /*
   * checks the caller and makes sure that it is part of this assembly
   * returns false if anything is wrong
   */

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static bool IsCallerTrusted()
  {
    // check call stack
    if (!CheckCallStack())
      return false;

    return true;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static bool CheckCallStack()
  {
    // get the calling stack
    StackTrace stackTrace = new StackTrace();
    // Frame 0 is CheckCallStack, 1 is IsCallerTrusted and 2 is the guarded method, so frame 3 is
    // that method's caller. This is why the methods in the chain must not be inlined.
    StackFrame caller = stackTrace.GetFrame(3);
    MethodBase method = (caller == null ? null : caller.GetMethod());
    Type type = (method == null ? null : method.DeclaringType);

    if (type == typeof(RuntimeMethodHandle))
      return false;

    // declaring type = null --> dynamic method
    if (type == null)
      return false;

    // assembly has to be this assembly
    if (type.Assembly != typeof(AssemblyIntegrityGuard).Assembly)
      return false;

    return true;
  }
  #endregion

  #region MethodToken
  /*
   * returns the metadata token of the given type
   */
  private static int MetadataToken(Type type)
  {
    return type.MetadataToken;
  }
  #endregion
  #endregion

  #endregion

  #region Nested Types

  /// <summary>
  /// Three fixed two-integer mixers; unchecked makes their additions and subtractions wrap instead
  /// of throwing in a checked build.
  /// </summary>
  private static class TokenMixer
  {
    internal static Int32 Combine( Int32 a, Int32 b)
    {
      return unchecked( a ^ ( b - 492978801 ) );
    }

    internal static Int32 Blend( Int32 a, Int32 b)
    {
      return unchecked( ( a + 979766004 ) ^ ( b + 33798730 ) );
    }

    internal static Int32 Fold( Int32 a, Int32 b)
    {
      return unchecked( a ^ ( ( b - 809244348 ) ^ ( a - b ) ) );
    }

  }

  /// <summary>
  /// Holds a 64-bit value only in enciphered form, with the low half in KEY1 and the high half in
  /// KEY2. Encipher and Decipher run the same 32 rounds in opposite order over one key array, so
  /// Decipher returns what Encipher last stored.
  /// </summary>
  private sealed class TeaState
  {
    private const Int32 KeyPlaceholder0 = 0x11111111;
    private const Int32 KeyPlaceholder1 = 0x22222222;
    private const Int32 KeyPlaceholder2 = 0x33333333;
    private const Int32 KeyPlaceholder3 = 0x44444444;

    private Int32 KEY1;
    private Int32 KEY2;

		internal TeaState()
		{
			this.Encipher(0L);
		}

    #region Decipher()
    /*
     * deciphers the stored state with XTEA and returns it
     */

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal long Decipher()
    {
      // check calling method
      if (Assembly.GetCallingAssembly() != typeof(TeaState).Assembly)
        return 2918384L;

      if (!IsCallerTrusted())
        return 2918384L;

      // The key array is rebuilt on every call and zeroed after use.
      Int32[] secret = { KeyPlaceholder0, KeyPlaceholder1, KeyPlaceholder2, KeyPlaceholder3 };

      Int32 state1 = this.KEY1, state2 = this.KEY2;

      unchecked
      {
        Int32 len, i;

        UInt64 u1;
        Int32 c = unchecked((Int32) 0x9E3779B9);
        // Starts at 32 times the round constant modulo 2^32, which is the value Encipher's counter
        // reaches after its 32 rounds, so the rounds are undone in reverse.
        i = unchecked((Int32) 0xc6ef3720);

        for (len = 0; len != 32; len++)
        {
          state2 -=
            ((((state1 << 4) ^ (state1 >> 5)) + state1) ^
             (i + secret[(i >> 11) & 0x03]));
          i -= c;
          state1 -=
            ((((state2 << 4) ^ (state2 >> 5)) + state2) ^
             (i + secret[i & 0x03]));
        }

        //clear buffer

        for (i = 0; i != 0x04; i++)
          secret[i] = 0;

        // The low half goes through UInt32 so it is not sign-extended; state1 = -1 adds 0xFFFFFFFF
        // rather than setting all 64 bits.
        u1 = ((UInt64) state2 << 32) | (UInt32) (state1);

        return (Int64) u1;
      }
    }

    #endregion

    #region Encipher()
    /*
     * enciphers the given value with XTEA and stores it
     */
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void Encipher(long thePassword)
    {
      // check calling method
      if (Assembly.GetCallingAssembly() != typeof(TeaState).Assembly)
        return;

      // When a check fails, the method returns and the stored state stays unchanged.
      if (!IsCallerTrusted())
        return;

      Int32[] secret = { KeyPlaceholder0, KeyPlaceholder1, KeyPlaceholder2, KeyPlaceholder3 };
      unchecked
      {
        Int32 userKey1Low = (Int32) thePassword;
        // Splits the 64-bit input; 0x0000000100000002 gives a low half of 2 and a high half of 1.
        Int32 userKey2Hi = (Int32) (thePassword >> 32);

        Int32 j = unchecked((Int32) 0x9E3779B9);
        Int32 i = 0;

        for (UInt64 len = 0; len != 32; len++)
        {
          userKey1Low +=
            ((((userKey2Hi << 4) ^ (userKey2Hi >> 5)) + userKey2Hi) ^
             (i + secret[i & 0x03]));
          i += j;
          userKey2Hi +=
            ((((userKey1Low << 4) ^ (userKey1Low >> 5)) + userKey1Low) ^
             (i + secret[(i >> 11) & 0x03]));
        }

        // clear buffer

        for (Int32 len = 0; len != 0x4; len++)
          secret[len] = 0;

        this.KEY1 = userKey1Low;
        this.KEY2 = userKey2Hi;
      }
    }
    #endregion
  }

  #region Other classes
  private sealed class SeedPartOne
  {
		public SeedPartOne() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Int32 ComputeFirstSeed()
    {
      // Depends only on metadata tokens and ComputeSecondSeed, so the result is fixed for a given
      // build of the assembly.
      return TokenMixer.Combine(MetadataToken(typeof(SeedPartSix)), (MetadataToken(typeof(SeedPartTwo)) ^ TokenMixer.Blend(MetadataToken(typeof(SeedPartOne)), TokenMixer.Fold(MetadataToken(typeof(SeedPartFour)), SeedPartTwo.ComputeSecondSeed()))));
    }
  }
  private sealed class SeedPartTwo
  {
		public SeedPartTwo() {}

		[MethodImpl(MethodImplOptions.NoInlining)]
    internal static Int32 ComputeSecondSeed()
    {
      return TokenMixer.Fold(MetadataToken(typeof(SeedPartTwo)), TokenMixer.Combine(MetadataToken(typeof(SeedPartFive)), TokenMixer.Blend(MetadataToken(typeof(SeedPartOne)), TokenMixer.Fold(MetadataToken(typeof(SeedPartSix)), TokenMixer.Combine(MetadataToken(typeof(SeedPartThree)), MetadataToken(typeof(SeedPartFour)))))));
    }
  }
  private sealed class SeedPartThree
  {
		public SeedPartThree() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Int32 ComputeThirdSeed()
    {
      // Calls ComputeSixthSeed and ComputeFirstSeed, which both end in ComputeSecondSeed; none of
      // them calls back into ComputeThirdSeed.
      return TokenMixer.Blend(
        TokenMixer.Blend(SeedPartSix.ComputeSixthSeed(), TokenMixer.Combine(MetadataToken(typeof(SeedPartThree)), SeedPartOne.ComputeFirstSeed())),
        MetadataToken(typeof(SeedPartFour)));
    }
  }
  private sealed class SeedPartFour
  {
		public SeedPartFour() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Int32 ComputeFourthSeed()
    {
      return TokenMixer.Combine(MetadataToken(typeof(SeedPartFour)), TokenMixer.Fold(TokenMixer.Blend(MetadataToken(typeof(SeedPartThree)), MetadataToken(typeof(SeedPartFive))), TokenMixer.Fold(MetadataToken(typeof(SeedPartSix)) ^ -2004681286, SeedPartThree.ComputeThirdSeed())));
    }
  }
  private sealed class SeedPartFive
  {
		public SeedPartFive() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Int32 ComputeFifthSeed()
    {
      // The only SeedPart entry point used by ComputeIntegrityToken.
      return TokenMixer.Fold(TokenMixer.Blend(MetadataToken(typeof(SeedPartOne)), TokenMixer.Fold(MetadataToken(typeof(SeedPartFive)), MetadataToken(typeof(SeedPartThree)))), SeedPartFour.ComputeFourthSeed());
    }
  }
  private sealed class SeedPartSix
  {
		public SeedPartSix() {}

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Int32 ComputeSixthSeed()
    {
      return TokenMixer.Fold(TokenMixer.Combine(SeedPartOne.ComputeFirstSeed() ^ 527758446, MetadataToken(typeof(SeedPartTwo))), TokenMixer.Blend(MetadataToken(typeof(SeedPartFive)) ^ MetadataToken(typeof(SeedPartFour)), -1591970372));
    }
  }

  #endregion
  #endregion
}
