/*
 * PreferencesException whose message is the Exception_FolderAlreadyExists resource, formatted with
 * the path as argument 0.
 */
using Rentevia.Resources;

namespace Rentevia.Core.Exceptions
{
    public class FolderAlreadyExistsException : PreferencesException
    {
        public FolderAlreadyExistsException(string path)
            : base(string.Format(Error.Exception_FolderAlreadyExists, path))
        {
        }
    }
}
