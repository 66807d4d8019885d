using System;

namespace Rentevia.Core.ISessions.ISettings
{
    /// <summary>
    /// Public field, not a property, so data binding cannot observe changes to it.
    /// </summary>
    public class DriveTypeChangedEventArgs : EventArgs
    {
        public CombinedDriveType CombinedDriveType;

        public DriveTypeChangedEventArgs(CombinedDriveType combinedDriveType)
        {
            this.CombinedDriveType = combinedDriveType;
        }
    }
}
