/*
 * Describes the ways adding a desktop folder location can fail. An abstract base keeps the
 * rejected path and supplies one recovery suggestion. Four concrete cases each build their own
 * failure reason by inserting that path into a localized message.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core.Exceptions
{
    public abstract class AddDesktopLocationFailedException : SecDetailedException
    {
        /// <summary>
        /// Protected so subclasses can put the rejected path into their messages; it is assigned
        /// only in the constructor.
        /// </summary>
        protected readonly string Path;

        protected AddDesktopLocationFailedException(string path)
        {
            this.Path = path;
        }

        /// <summary>
        /// Every subclass inherits this one suggestion, to choose another directory.
        /// </summary>
        public override string RecoverySuggestion => SecStrings.MSG_PleaseSelectAnotherDir;
    }

    public class AddDesktopLocationFolderNotFoundException : AddDesktopLocationFailedException
    {
        public AddDesktopLocationFolderNotFoundException(string path)
            : base(path)
        {
        }

        /// <summary>
        /// The path fills the message's format placeholder; a null path formats as empty text.
        /// </summary>
        public override string FailureReason => string.Format(SecStrings.MSG_LocationXDoesNotExist, this.Path);
    }

    public class AddDesktopLocationFolderIsOnRenteviaDriveException : AddDesktopLocationFailedException
    {
        public AddDesktopLocationFolderIsOnRenteviaDriveException(string path)
            : base(path)
        {
        }

        public override string FailureReason => string.Format(SecStrings.MSG_LocationXIsOnBcDrive, this.Path);
    }

    public class AddDesktopLocationFolderAlreadyExistsException : AddDesktopLocationFailedException
    {
        public AddDesktopLocationFolderAlreadyExistsException(string path)
            : base(path)
        {
        }

        public override string FailureReason => string.Format(SecStrings.MSG_LocationXAlreadyExists, this.Path);
    }

    public class AddDesktopLocationNotWhitelistedException : AddDesktopLocationFailedException
    {
        public AddDesktopLocationNotWhitelistedException(string path)
            : base(path)
        {
        }

        public override string FailureReason => string.Format(SecStrings.MSG_LocationXIsNotAllowedByCompanyPolicy, this.Path);
    }
}
