namespace Rentevia.Core.Exceptions
{
    public class OnDemandFileOperationsException : FileOperationsException
    {
        /// <summary>
        /// Title, message and severity are all chosen by the thrower at construction and returned
        /// unchanged.
        /// </summary>
        public OnDemandFileOperationsException(string title, string message, Severities severity)
        {
            this.MyTitle = title;
            this.MyMessage = message;
            this.MySeverity = severity;
        }

        public override string Title => this.MyTitle;

        public override string Message => this.MyMessage;

        public override Severities Severity => this.MySeverity;

        private readonly string MyTitle;

        private readonly string MyMessage;

        private readonly Severities MySeverity;
    }
}
