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
}
