/*
 * PreferencesException whose message is the Exception_FolderNotFoundException resource, formatted
 * with the missing path as argument 0.
 */
using Rentevia.Resources;

namespace Rentevia.Core.Exceptions
{
    public class FolderNotFoundException : PreferencesException
    {
        public FolderNotFoundException(string path)
            : base(string.Format(Error.Exception_FolderNotFoundException, path))
        {
        }
    }
}
