namespace Fenvivia.Common.IO
{
    /// <summary>
    /// The fixed texts and patterns of Path and NetworkUtils.
    /// </summary>
    internal static class Strings
    {
        public const string VolumeSeparator = ":";

        public const string UncExtendedLengthPathPrefix = @"\\?\";

        /// <summary>
        /// \\server\share, with anything after it.
        /// </summary>
        public const string UncNamePattern = @"^\\\\[^\\/]+[\\/][^\\/]+";

        /// <summary>
        /// Group 2 is the root of a UNC path, server\share.
        /// </summary>
        public const string UncRootPattern = @"^(\\\\)([^\\/]+[\\/][^\\/]+)";

        /// <summary>
        /// A drive letter with its volume separator and at most one separator after it.
        /// </summary>
        public const string DriveRootPattern = @"^[a-zA-Z]:[\\/]?$";

        public const string RenteviaTempDirectory = "Rentevia_";

        /// <summary>
        /// Part of the name or description of a virtual network adapter.
        /// </summary>
        public const string VirtualInterface = "virtual";

        /// <summary>
        /// The description of the network adapter of a Hyper-V guest.
        /// </summary>
        public const string HyperVNetworkAdapter = "Microsoft Hyper-V Network Adapter";

        /// <summary>
        /// The share segment that the WebDAV redirector gives an https mount
        /// (\\server@SSL\DavWWWRoot).
        /// </summary>
        public const string DavSslPrefix = "DavWWWRoot";
    }
}
