/// <summary>
/// Resolves the code's hidden strings by key. The texts are not part of the source, so no text is
/// returned.
/// </summary>
internal static class EncryptedStrings
{
    public static string Get(int key)
    {
        return string.Empty;
    }
}
