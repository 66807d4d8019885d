/// <summary>
/// Resolves the integer ids that stand for resource keys in SecStrings and for literals (JSON field
/// names, registry and settings names) in Core and Desktop. The ids are encoded; nothing here
/// decodes them, so every id gives an empty string.
/// </summary>
public static class df
{
    public static string aof(int id)
    {
        return string.Empty;
    }
}
