namespace Fenvivia.UI.Assets.Strings
{
    /// <summary>
    /// Texts the view models write to the log.
    /// </summary>
    public static class UIStrings
    {
        public const string MSG_PropertyIsUnexpectedlyBackNull = "Property is unexpectedly back null";
    }
}
