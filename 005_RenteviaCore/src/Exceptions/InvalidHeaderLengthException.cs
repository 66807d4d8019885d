namespace Rentevia.Core.Exceptions
{
    public class InvalidHeaderLengthException : FileOperationsException
    {
        /// <summary>
        /// Carries no message of its own; the base exception message and generic title apply.
        /// </summary>
        public InvalidHeaderLengthException()
        {
        }
    }
}
