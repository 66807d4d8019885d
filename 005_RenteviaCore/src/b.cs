/// <summary>
/// Resolver of the code's own hidden strings, called as b.ch(int) by the session settings of
/// 013_RenteviaSession. The strings are not recovered: every key gives an empty string.
/// </summary>
internal static class b
{
    public static string ch(int key)
    {
        return string.Empty;
    }
}
