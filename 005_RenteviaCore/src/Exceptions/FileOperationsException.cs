namespace Rentevia.Core.Exceptions
{
    using System;

    using Rentevia.Assets.Strings;

    public class FileOperationsException : Exception
    {
        protected FileOperationsException()
        {
        }

        protected FileOperationsException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Subclasses override Title, Message and Severity to control what the user sees; the
        /// default is a generic error title.
        /// </summary>
        public virtual string Title => SecStrings.LAB_RenteviaError;

        public virtual Severities Severity => Severities.Error;

        public enum Severities
        {
            Error,

            Info,

            Warning,
        }
    }
}
