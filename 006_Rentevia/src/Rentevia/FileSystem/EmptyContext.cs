namespace Rentevia.FileSystem
{
    /// <summary>
    /// Generic Context, which is defined for passing to callbacks which need no context
    /// </summary>
    public class EmptyContext : CbfsContext
    {
    }
}
