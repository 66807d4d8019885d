namespace Rentevia.Core.IKeyServer.Exceptions
{
    /// <summary>
    /// The message is the path that was looked up and not found.
    /// </summary>
    public class KeyServerNotFoundException : KeyServerException
    {
        public KeyServerNotFoundException(string path)
            : base(path)
        {
        }
    }
}
