/*
 * MAC variants from None to Mac256, with explicit values 0 through 5.
 */
namespace Rentevia.Core.IEncryption
{
    public enum MacMode { None = 0, Mac16 = 1, Mac32 = 2, Mac48 = 3, Mac64 = 4, Mac256 = 5 }
}
