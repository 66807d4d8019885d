/// <summary>
/// Turns the encoded (or blanked) resource keys of SecStrings into key names. The keys are
/// encoded; nothing here decodes them, so every key gives an empty string (the property returns
/// null).
/// </summary>
public static class KeyDerivation
{
    public static string c(string key)
    {
        return string.Empty;
    }

    public static string Decode(string key)
    {
        return string.Empty;
    }
}
