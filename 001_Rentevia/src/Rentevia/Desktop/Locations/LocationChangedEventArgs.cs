using System;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// A location was added, removed, enabled or disabled. AutoDisabledChanged tells whether the
    /// change flips the drive's combined type or named-stream support, so the drive must be
    /// remounted.
    /// </summary>
    public class LocationChangedEventArgs : EventArgs
    {
        public LocationChangedEventArgs(IDesktopLocation location, LocationChangedVerb verb, bool autoDisabledChanged)
        {
            Location = location;
            Verb = verb;
            AutoDisabledChanged = autoDisabledChanged;
        }

        public IDesktopLocation Location { get; }

        public LocationChangedVerb Verb { get; }

        public bool AutoDisabledChanged { get; }

        /// <summary>
        /// Read by the location settings to warn before a remount; the built drive follows the
        /// locations' changes itself, so no change sets it.
        /// </summary>
        public bool RequiresVolumeRemount { get; }

        public override string ToString() => $"{Verb} {Location}";
    }
}
