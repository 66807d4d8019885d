/// <summary>
/// Holds fixed message texts. FormatMessage runs string.Format only when args is non-null and
/// non-empty, so a placeholder such as {0} stays literal when no arguments are given.
/// </summary>
internal static class MessageResources
{
    internal static string MessageKey1 = "Drive";
    internal static string MessageKey2 = "Drive for Mac";
    internal static string MessageKey3 = "Drive for Windows";
    internal static string MessageKey4 = "CloudFort";
    internal static string MessageKey5 = "Cannot delete folder '{0}' without storage location";
    internal static string MessageKey6 = "Folders with shared content cannot be deleted.";

    internal static string FormatMessage(string message, object[] args)
    {
        var result = args != null && args.Length > 0 ? string.Format(message, args) : message;

        return result;
    }
}
