namespace Fenvivia.Common
{
    /// <summary>
    /// How Extensions.Truncate shortens a string: cut at the end, or replace the end, the
    /// beginning or the middle with an ellipsis.
    /// </summary>
    public enum TruncationStyle
    {
        Crop,
        EllipsisEnd,
        EllipsisBegin,
        EllipsisMiddle,
    }
}
