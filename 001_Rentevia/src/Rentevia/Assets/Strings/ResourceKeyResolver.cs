/// <summary>
/// Resolves the integer ids that stand for resource keys and literals in SecStrings, RegistryUtils
/// and Obfuscation. The ids are encoded; nothing here decodes them, so every id gives an empty
/// string (a SecStrings property read through it returns null).
/// </summary>
public static class ResourceKeyResolver
{
    public static string aof(int id)
    {
        return string.Empty;
    }

    public static string GetString(int id)
    {
        return string.Empty;
    }
}
