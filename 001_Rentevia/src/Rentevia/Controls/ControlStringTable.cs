// Resolver of the control names that the legacy controls keep hidden behind numbers. The decoding
// is not part of the project here: every number resolves to no text.
internal static class ControlStringTable
{
    public static string Get(int id)
    {
        return string.Empty;
    }
}
