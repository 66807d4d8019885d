/*
 * Abstract base for exceptions that carry a title, a failure reason and a recovery suggestion.
 * Message joins these parts with line breaks, depending on which of them are non-blank. Message
 * reads the virtual properties rather than the fields, so a subclass can either pass the three
 * texts to the protected constructor or override the properties to supply them.
 */
namespace Rentevia.Core
{
    using System;
    using System.Diagnostics;

    public abstract class SecDetailedException : Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string title;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string failureReason;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string recoverySuggestion;

        protected SecDetailedException()
            : this(null, null, null)
        {
        }

        protected SecDetailedException(Exception innerException)
            : this(null, null, null, innerException)
        {
        }

        /// <summary>
        /// The base receives an empty message because Message is overridden to build its text from
        /// the three parts.
        /// </summary>
        protected SecDetailedException(string title, string failureReason, string recoverySuggestion, Exception innerException = null)
            : base(string.Empty, innerException)
        {
            this.Title = title;
            this.FailureReason = failureReason;
            this.RecoverySuggestion = recoverySuggestion;
        }

        /// <summary>
        /// Virtual so a subclass can compute the text on demand. The private setter is used only by
        /// the constructor.
        /// </summary>
        public virtual string Title
        {
            get { return title; }
            private set { title = value; }
        }

        public virtual string FailureReason
        {
            get { return failureReason; }
            private set { failureReason = value; }
        }

        public virtual string RecoverySuggestion
        {
            get { return recoverySuggestion; }
            private set { recoverySuggestion = value; }
        }

        public override string Message
        {
            get
            {
                // The cases are checked in order. With no title, a reason and a suggestion become
                // two lines, or whichever one is non-blank stands alone.
                if (string.IsNullOrWhiteSpace(this.Title) && !string.IsNullOrWhiteSpace(this.FailureReason) && !string.IsNullOrWhiteSpace(this.RecoverySuggestion))
                {
                    return this.FailureReason + Environment.NewLine + this.RecoverySuggestion;
                }

                if (string.IsNullOrWhiteSpace(this.Title) && !string.IsNullOrWhiteSpace(this.RecoverySuggestion) && string.IsNullOrWhiteSpace(this.FailureReason))
                {
                    return this.RecoverySuggestion;
                }

                if (string.IsNullOrWhiteSpace(this.Title) && string.IsNullOrWhiteSpace(this.RecoverySuggestion) && !string.IsNullOrWhiteSpace(this.FailureReason))
                {
                    return this.FailureReason;
                }

                // This is the fallback when a title is present or all three parts are blank. For
                // example, title "T", reason null and suggestion "S" give T, three line breaks,
                // then S, because null concatenates as empty. If all three are blank, the result
                // is just three line breaks.
                return this.Title + Environment.NewLine + Environment.NewLine + this.FailureReason + Environment.NewLine + this.RecoverySuggestion;
            }
        }
    }
}
