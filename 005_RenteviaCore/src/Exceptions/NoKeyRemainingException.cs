namespace Rentevia.Core.Exceptions
{
    using Rentevia.Assets.Strings;

    public class NoKeyRemainingException : FileOperationsException
    {
        public NoKeyRemainingException()
        {
        }

        /// <summary>
        /// Message is fixed regardless of how the exception was raised.
        /// </summary>
        public override string Message => SecStrings.MSG_CustomKeysNoBytesLeft;
    }
}
