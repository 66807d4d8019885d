// Resolver of the setting keys that the legacy settings class keeps hidden behind numbers. The
// decoding is not part of the project here: every number resolves to no text.
internal static class bz
{
    public static string azr(int id)
    {
        return string.Empty;
    }
}
