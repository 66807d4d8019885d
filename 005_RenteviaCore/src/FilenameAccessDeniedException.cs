namespace Rentevia.Core
{
    public class FilenameAccessDeniedException : SecInternalException
    {
        public FilenameAccessDeniedException()
            : base()
        {
        }

        /// <summary>
        /// Every instance reports this one resource string, since the only constructor passes no
        /// message to the base class.
        /// </summary>
        public override string Message
        {
            get
            {
                return Strings.FilenameAccessDelinedLongMessage;
            }
        }
    }
}
