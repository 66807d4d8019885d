/// <summary>
/// Resolver of the code's own hidden strings, called as p.es(int). The strings are not recovered:
/// every key gives an empty string.
/// </summary>
internal static class p
{
    public static string es(int key)
    {
        return string.Empty;
    }
}
