/// <summary>
/// Resolver of the code's own hidden strings, called as c.co(string). The strings are not
/// recovered: every value gives an empty string.
/// </summary>
internal static class c
{
    public static string co(string value)
    {
        return string.Empty;
    }
}
