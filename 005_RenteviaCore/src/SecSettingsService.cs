/*
 * Event-argument types for settings notifications. One carries the ISettings that changed, by
 * reference. The other carries the ResetType of a reset.
 */
namespace Rentevia.Core
{
    using System;
    using System.Linq.Expressions;
    using Fenvivia.Common.Storage.Settings;

    public class SettingsChangedEventArgs : EventArgs
    {
        public readonly ISettings ChangedSettings;

        public SettingsChangedEventArgs(ISettings settings)
        {
            this.ChangedSettings = settings;
        }
    }

    public class SettingsResetEventArgs : EventArgs
    {
        public readonly ResetType Type;

        public SettingsResetEventArgs(ResetType type)
        {
            this.Type = type;
        }
    }
}
