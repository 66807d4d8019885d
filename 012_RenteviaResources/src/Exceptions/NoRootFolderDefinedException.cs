namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception if we create arbitrary a new root folder and miss to set a new root folder within the account settings.
    /// </summary>
    public class NoRootFolderDefinedException : FileSystemException
    {
        public NoRootFolderDefinedException() : base()
        {
        }

        /// <summary>
        /// Unlike the mount exceptions, this type has its own title resource as well as its own
        /// message.
        /// </summary>
        public override string Title
        {
            get
            {
                return Error.FileSystemException_NoRootFolder_Defined_Title;
            }
        }

        /// <summary>
        /// Both texts are fixed resources; the folder involved is not carried.
        /// </summary>
        public override string Message
        {
            get
            {
                return Error.FileSystemException_NoRootFolder_Defined_Message;
            }
        }
    }
}
