// Resolver of the strings and resource keys that the code keeps hidden behind numbers. The
// decoding is not part of the project here: every number resolves to no text.
internal static class ResourceKeyResolver
{
    public static string GetString(int id)
    {
        return string.Empty;
    }

    public static string aof(int id)
    {
        return string.Empty;
    }
}
