/*
 * PreferencesException whose message formats Exception_FolderIsParentOfExisting with the path as
 * argument 0 and the existing root folder's Name as argument 1; a null rootfolder throws
 * NullReferenceException.
 */
using Rentevia.Core.ISessions;
using Rentevia.Resources;

namespace Rentevia.Core.Exceptions
{
    public class FolderIsParentFolderOfExistingException : PreferencesException
    {
        public FolderIsParentFolderOfExistingException(string path, IRootFolder rootfolder)
            : base(string.Format(Error.Exception_FolderIsParentOfExisting, path, rootfolder.Name))
        {
        }
    }
}
