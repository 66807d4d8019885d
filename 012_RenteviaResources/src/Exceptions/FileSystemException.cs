/*
 * Defines file system and mount exceptions that each pair a Title with a Message, both read from
 * the Error resource class. Every subclass overrides both properties, so a handler can show a
 * titled notice without knowing the concrete type.
 */
using System;

namespace Rentevia.Resources.Exceptions
{
    public class FileSystemException : Exception
    {
        /// <summary>
        /// The setter is private and never called here, so on the base type Title stays null;
        /// subclasses replace the getter instead.
        /// </summary>
        public virtual string Title { get; private set; }
    }

    public class DriveLetterInUseException : FileSystemException
    {
        public override string Title
        {
            get { return Error.FileSystemException_DriveLetterInUse_Title; }
        }

        public override string Message
        {
            get { return Error.FileSystemException_DriveLetterInUse_Message; }
        }
    }

    public class NoRootFolderDefinedException : FileSystemException
    {
        public override string Title
        {
            get { return Error.FileSystemException_NoRootFolder_Defined_Title; }
        }

        public override string Message
        {
            get { return Error.FileSystemException_NoRootFolder_Defined_Message; }
        }
    }

    /// <summary>
    /// Shares its title with GeneralMountException and differs from it only in the message text.
    /// </summary>
    public class MountTimedOutException : FileSystemException
    {
        public override string Title
        {
            get { return Error.FileSystemException_GeneralMount_Title; }
        }

        public override string Message
        {
            get { return Error.FileSystemException_MountTimed_Message; }
        }
    }

    public class GeneralMountException : FileSystemException
    {
        public override string Title
        {
            get { return Error.FileSystemException_GeneralMount_Title; }
        }

        public override string Message
        {
            get { return Error.FileSystemException_GeneralMount_Message; }
        }
    }
}
