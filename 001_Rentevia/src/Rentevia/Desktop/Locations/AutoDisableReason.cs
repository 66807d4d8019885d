namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// Why a location was disabled by the program rather than by the user.
    /// </summary>
    public enum AutoDisableReason
    {
        None,
        PathUnavailable,
        PolicyRestriction
    }
}
