namespace Rentevia.UI.WPF.CommandLine.Commands.PipeCommands
{
    using System.Collections.Generic;
    using UI.WPF.CommandLine.Commands.Abstract;

    /// <summary>
    /// Options for the context menu command.
    /// </summary>
    public class ContextMenuOptions : IFileOptions
    {
        /// <summary>
        /// The list is created once and never replaced, so Files is never null and starts empty;
        /// callers add file names to it rather than assigning a new list.
        /// </summary>
        private readonly IList<string> files = new List<string>();

        /// <summary>
        /// An explicit parameterless constructor, so the options can be created with no arguments
        /// before the flags and files are filled in.
        /// </summary>
        public ContextMenuOptions()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether the plain files should be included or not.
        /// </summary>
        public bool ShowPlain { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the encrypted files should be included or not.
        /// </summary>
        public bool ShowEncrypted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the current drive menu item should be included or not.
        /// </summary>
        public bool ShowDrive { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the open provider location menu item should be included or not.
        /// </summary>
        public bool OpenProviderLocation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the settings menu item should be included or not.
        /// </summary>
        public bool ShowSettings { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether 'download on demand' is enabled or disabled.
        /// </summary>
        public bool DownloadOnDemand { get; set; }

        /// <summary>
        /// Gets the list of files.
        /// </summary>
        public IList<string> Files
        {
            // Only a getter is exposed: the reference stays fixed for the life of the object, but
            // the contents can still be added to or cleared through it.
            get { return this.files; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filenames are Base64 encoded or not.
        /// </summary>
        public bool Base64Encoded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the files are physical or virtual.
        /// </summary>
        public bool Physical { get; set; }
    }
}
