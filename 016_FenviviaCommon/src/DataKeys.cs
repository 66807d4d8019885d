/// <summary>
/// Resolves the code's hidden strings by key. The texts are not part of the source, so no text is
/// returned.
/// </summary>
internal static class DataKeys
{
    public static string fo(int key)
    {
        return string.Empty;
    }
}
