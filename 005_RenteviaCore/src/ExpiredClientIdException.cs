namespace Rentevia.Core
{
    public class ExpiredClientIdException : KeyServerException
    {
        /// <summary>
        /// Signals an expired client id; it adds no message or data to KeyServerException.
        /// </summary>
        public ExpiredClientIdException()
        {
        }
    }
}
