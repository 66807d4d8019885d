/*
 * Checks who is calling by walking the call stack, and combines type metadata tokens into an int.
 * VerifyCaller succeeds only when the frame CheckCallee inspects is declared in this assembly and
 * is not on RuntimeMethodHandle. TokenComputation.Compute feeds the tokens of the nested marker
 * classes, a constant and TokenE.Compute into the Mixer calls.
 */
using System;
using System.Runtime.CompilerServices;

namespace Rentevia.Desktop
{
    internal static partial class FunctionTestHelper
    {
        /// <summary>
        /// Built once when the type is initialized; its constructor calls Initialize with 0.
        /// </summary>
        private static MurmurHash _murmurHash = new MurmurHash();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool VerifyCaller()
        {
            if (!CheckCallee())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// NoInlining on this method and on VerifyCaller keeps both frames on the stack, which the
        /// fixed index below depends on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CheckCallee()
        {
            var t = new System.Diagnostics.StackTrace();
            // Frame 0 is CheckCallee and frame 1 is VerifyCaller, so frame 3 is the caller of
            // whatever called VerifyCaller. GetFrame returns null when the stack is shallower than
            // that, and the null-conditional chain then leaves declaringType null.
            var frame = t.GetFrame(3);
            var method = frame?.GetMethod();
            var declaringType = method?.DeclaringType;

            if (declaringType == typeof(System.RuntimeMethodHandle))
            {
                return false;
            }

            // Also covers methods with no declaring type, such as dynamic methods.
            if (declaringType is null)
            {
                return false;
            }

            if (declaringType.Assembly != typeof(FunctionTestHelper).Assembly)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the meta data token for a type.
        /// </summary>
        /// <param name="type">The type to get the meta data token for.</param>
        /// <returns>The meta data token of the type.</returns>
        private static int StructMetaDataToken(Type type)
        {
                // A metadata token identifies the type inside its module's metadata, so the value
                // depends on the build of this assembly.
                return type.MetadataToken;
        }

        private sealed partial class MurmurHash
        {
            private int item1;

            private int item2;

            internal MurmurHash()
            {
                Initialize(0L);
            }
        }

        private sealed class TokenComputation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int Compute()
            {
                // The result depends only on the tokens of these marker types and on
                // TokenE.Compute, so it stays the same within a build but can change when types
                // are added or reordered.
                return Mixer.Combine(
                    StructMetaDataToken(typeof(TokenComputation)),
                    Mixer.Mix(
                        Mixer.Merge(StructMetaDataToken(typeof(TokenE)), StructMetaDataToken(typeof(TokenA))),
                        Mixer.Mix(StructMetaDataToken(typeof(TokenC)) ^ 539157485, TokenE.Compute())));
            }
        }

        private sealed class TokenA
        {
        }

        private sealed class TokenB
        {
        }

        private sealed class TokenC
        {
        }

        private sealed class TokenD
        {
        }

        private sealed partial class TokenE
        {
        }
    }
}
