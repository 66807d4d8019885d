/// <summary>
/// Resolves the code's hidden strings by number. The table is not part of the source, so no
/// text is returned.
/// </summary>
internal static class ResourceStrings
{
    internal static string ResolveString(int id)
    {
        return string.Empty;
    }

    /// <summary>
    /// The same table as the desktop part reads it (negative numbers); no text either.
    /// </summary>
    internal static string Lookup(int id)
    {
        return string.Empty;
    }
}
