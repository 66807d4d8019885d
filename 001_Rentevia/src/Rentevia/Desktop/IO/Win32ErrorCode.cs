namespace Rentevia.Desktop.IO
{
    /// <summary>
    /// Win32 error codes the desktop part tells apart.
    /// </summary>
    public enum Win32ErrorCode : uint
    {
        SHARING_VIOLATION = 32
    }
}
