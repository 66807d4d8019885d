/*
 * Implements AbstractProtectedData with no transformation. Every Protect and Unprotect overload
 * returns the very reference it receives, and the option flag is ignored.
 */
using Rentevia.Core.Annotations;
using Fenvivia.Common;

[UsedImplicitly]
internal sealed class PassThroughProtectedData : AbstractProtectedData
{
    public PassThroughProtectedData()
    {
    }

    public override byte[] Protect(byte[] data)
    {
        return data;
    }

    public override string Protect(string data)
    {
        return data;
    }

    public override byte[] Unprotect(byte[] data, bool option)
    {
        return data;
    }

    public override string Unprotect(string data, bool option)
    {
        return data;
    }
}
