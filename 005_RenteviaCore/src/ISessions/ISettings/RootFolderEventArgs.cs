using System;

namespace Rentevia.Core.ISessions.ISettings
{
    /// <summary>
    /// Constructor parameter order (name, directoryName) differs from the field order; mind it when
    /// passing arguments by position.
    /// </summary>
    public class RootFolderEventArgs:EventArgs
    {
        public string DirectoryName;
        public string Name;
        public bool Enabled;

        public RootFolderEventArgs( string name, string directoryName, bool enabled)
        {
            DirectoryName = directoryName;
            Name = name;
            Enabled = enabled;
        }

    }
}
