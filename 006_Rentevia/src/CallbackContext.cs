using CBFS_Connect;
using Rentevia.Core.Annotations;

/// <summary>
/// Represents the data of a file system callback.
/// </summary>
internal sealed class CallbackContext
{
    /// <summary>
    /// The file system instance.
    /// </summary>
    public readonly CBFSConnect Connection;
    /// <summary>
    /// The corresponding <see cref="CBFileInfo"/>.
    /// </summary>
    public readonly CBFileInfo FileInfo;
    /// <summary>
    /// Nothing shown here reads or sets this flag; it starts false for every context.
    /// </summary>
    public bool isFlagged;

    /// <summary>
    /// The corresponding <see cref="CBFileInfo.UserContext" /> value.
    /// </summary>
    public readonly string fileContext;

    /// <summary>
    /// The corresponding <see cref="CBHandleInfo"/>.
    /// </summary>
    public readonly CBHandleInfo HandleInfo;

    /// <summary>
    /// The corresponding <see cref="CBHandleInfo.UserContext" /> value.
    /// </summary>
    public readonly string handleContext;

    /// <summary>
    /// The corresponding <see cref="CBDirectoryEnumerationInfo"/>.
    /// </summary>
    public readonly CBDirectoryEnumerationInfo DirectoryEnumerationInfo;

    /// <summary>
    /// The corresponding <see cref="CBDirectoryEnumerationInfo.UserContext" /> value.
    /// </summary>
    public readonly string directoryContext;

    /// <summary>
    /// The corresponding <see cref="CBNamedStreamsEnumerationInfo"/>.
    /// </summary>
    public readonly CBNamedStreamsEnumerationInfo NamedStreamsEnumerationInfo;

    /// <summary>
    /// The corresponding <see cref="CBNamedStreamsEnumerationInfo.UserContext" /> value.
    /// </summary>
    public readonly string streamsContext;

    /// <summary>
    /// Initializes a new instance of the <see cref="CallbackContext" /> class.
    /// </summary>
    /// <param name="sender">The sender.</param>
    public CallbackContext(CBFSConnect sender)
    {
        // The sender is the only field set from a parameter here; the other constructors chain to
        // this one and then fill in their own info object and text.
        Connection = sender;
        FileInfo = null;
        fileContext = null;
        handleContext = null;
        HandleInfo = null;
        DirectoryEnumerationInfo = null;
        directoryContext = null;
        NamedStreamsEnumerationInfo = null;
        streamsContext = null;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CallbackContext" /> class.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="file">The corresponding <see cref="CBFileInfo" />.</param>
    public CallbackContext(CBFSConnect sender, [CanBeNull]CBFileInfo file) : this(sender)
    {
        FileInfo = file;
        // A null info or a zero UserContext both store null text, so a null fileContext does not
        // tell whether FileInfo was supplied.
        fileContext = GetContext(file != null ? file.UserContext : System.IntPtr.Zero);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CallbackContext" /> class.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="file">The corresponding <see cref="CBFileInfo" />.</param>
    /// <param name="handleInfo">The corresponding <see cref="CBHandleInfo" />.</param>
    public CallbackContext(CBFSConnect sender, [CanBeNull]CBFileInfo file, [CanBeNull]CBHandleInfo handleInfo) : this(sender, file)
    {
        HandleInfo = handleInfo;
        // The handle text follows the same rule as the file text: null whenever the pointer is
        // zero.
        handleContext = GetContext(handleInfo != null ? handleInfo.UserContext : System.IntPtr.Zero);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CallbackContext" /> class.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="file">The corresponding <see cref="CBFileInfo" />.</param>
    /// <param name="directoryEnumerationInfo">The corresponding <see cref="CBDirectoryEnumerationInfo" />.</param>
    public CallbackContext(CBFSConnect sender, [CanBeNull]CBFileInfo file, [CanBeNull]CBDirectoryEnumerationInfo directoryEnumerationInfo) : this(sender, file)
    {
        DirectoryEnumerationInfo = directoryEnumerationInfo;
        // Only one of the handle, directory enumeration and named streams infos is ever set,
        // because each constructor fills just one of them.
        directoryContext = GetContext(directoryEnumerationInfo != null ? directoryEnumerationInfo.UserContext : System.IntPtr.Zero);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CallbackContext" /> class.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="file">The corresponding <see cref="CBFileInfo" />.</param>
    /// <param name="namedStreamsEnumerationInfo">The corresponding <see cref="CBNamedStreamsEnumerationInfo" />.</param>
    public CallbackContext(CBFSConnect sender, [CanBeNull]CBFileInfo file, [CanBeNull]CBNamedStreamsEnumerationInfo namedStreamsEnumerationInfo) : this(sender, file)
    {
        NamedStreamsEnumerationInfo = namedStreamsEnumerationInfo;
        // The context text is taken once, at construction, so it does not follow later changes to
        // UserContext.
        streamsContext = GetContext(namedStreamsEnumerationInfo != null ? namedStreamsEnumerationInfo.UserContext : System.IntPtr.Zero);
    }

    /// <summary>
    /// Gets the context of the corresponding <see cref="CBFileInfo" />. This is the fallback value <see cref="string.Empty" /> if <see cref="FileInfo"/> is <c>null</c>.
    /// Use <see cref="CallbackContext.fileContext" /> to get the original value.
    /// </summary>
    /// <returns>System.String.</returns>
    [NotNull]
    public string GetFileContextText() => FileInfo != null ? fileContext ?? FileInfo.UserContext.ToString() : string.Empty;

    /// <summary>
    /// Gets the user context of the handle, directory enumeration or named streams enumeration info.
    /// </summary>
    /// <returns>System.IntPtr.</returns>
    public System.IntPtr GetContextPointer()
    {
        // Order matters: the handle wins over the directory enumeration, which wins over named
        // streams. This order must stay the same as in GetHandleContextText.
        var userContext = HandleInfo?.UserContext
                          ?? DirectoryEnumerationInfo?.UserContext
                          ?? NamedStreamsEnumerationInfo?.UserContext;

        // Zero is returned both when no info object is set and when the chosen one has a zero
        // context.
        var timestampsContext = userContext ?? System.IntPtr.Zero;
        return timestampsContext;
    }

    /// <summary>
    /// Gets the context of the handle, directory enumeration or named streams enumeration info. This is the fallback value <see cref="string.Empty" /> if all of them are <c>null</c>.
    /// Use <see cref="CallbackContext.handleContext" />, <see cref="CallbackContext.directoryContext" /> or <see cref="streamsContext" /> to get the original value.
    /// </summary>
    /// <returns>System.String.</returns>
    [NotNull]
    public string GetHandleContextText()
    {
        // When an info is set but its stored text is null (zero pointer), the fallback is the
        // pointer's own text, so a zero pointer renders "0" rather than empty.
        var timestampsContext = HandleInfo != null
                                ? handleContext ?? HandleInfo.UserContext.ToString()
                                : DirectoryEnumerationInfo != null
                                  ? directoryContext ?? DirectoryEnumerationInfo.UserContext.ToString()
                                  : NamedStreamsEnumerationInfo != null
                                    ? streamsContext ?? NamedStreamsEnumerationInfo.UserContext.ToString()
                                    : string.Empty;

        return timestampsContext;
    }

    [CanBeNull]
    private static string GetContext(System.IntPtr userContext)
    {
        // Zero means no context, so null is stored; any other pointer keeps its numeric text.
        var context = userContext != System.IntPtr.Zero ? userContext.ToString() : null;
        return context;
    }
}
