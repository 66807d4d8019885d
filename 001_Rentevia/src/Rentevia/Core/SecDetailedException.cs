/*
 * Abstract base for exceptions that describe themselves with a title, a failure reason and a
 * recovery suggestion. Message is built from these three virtual getters. A subclass can override
 * a getter to supply fixed text instead of passing it to a constructor. Every constructor chains
 * to the four-argument one.
 */
using System;

namespace Rentevia.Core
{
	public abstract class SecDetailedException : Exception
	{
		private string _title;
		private string _failureReason;
		private string _recoverySuggestion;

		protected SecDetailedException() : this(null, null, null, null)
		{
		}

		protected SecDetailedException(Exception innerException) : this(null, null, null, innerException)
		{
		}

		protected SecDetailedException(string title, string recoverySuggestion, Exception innerException = null) : this(title, null, recoverySuggestion, innerException)
		{
		}

		/// <summary>
		/// Passes an empty base message because the Message override alone produces the text.
		/// </summary>
		protected SecDetailedException(string title, string failureReason, string recoverySuggestion, Exception innerException = null) : base(string.Empty, innerException)
		{
			Title = title;
			FailureReason = failureReason;
			RecoverySuggestion = recoverySuggestion;
		}

		/// <summary>
		/// Virtual so a subclass can return fixed text. Message reads through these getters, so the
		/// overrides show up in it.
		/// </summary>
		public virtual string Title
		{
			get { return _title; }
			private set
			{
				_title = value;
			}
		}

		public virtual string FailureReason
		{
			get { return _failureReason; }
			private set
			{
				_failureReason = value;
			}
		}

		public virtual string RecoverySuggestion
		{
			get { return _recoverySuggestion; }
			private set
			{
				_recoverySuggestion = value;
			}
		}

		public override string Message
		{
			get
			{
				// A title is followed by a blank line. For example, title "T" and reason "R" with
				// no suggestion give "T", an empty line, then "R".
				return string.IsNullOrWhiteSpace(Title) ? MessageWithoutTitle : (Title + Environment.NewLine + Environment.NewLine + MessageWithoutTitle);
			}
		}

		public string MessageWithoutTitle
		{
			get
			{
				if (!string.IsNullOrWhiteSpace(FailureReason) && !string.IsNullOrWhiteSpace(RecoverySuggestion))
				{
					return FailureReason + Environment.NewLine + RecoverySuggestion;
				}
				if (string.IsNullOrWhiteSpace(FailureReason) && !string.IsNullOrWhiteSpace(RecoverySuggestion))
				{
					return RecoverySuggestion;
				}
				// When both are blank, the last branch returns FailureReason + newline +
				// RecoverySuggestion, which for two nulls is just Environment.NewLine.
				return !string.IsNullOrWhiteSpace(FailureReason) && string.IsNullOrWhiteSpace(RecoverySuggestion) ? FailureReason : FailureReason + Environment.NewLine + RecoverySuggestion;
			}
		}
	}
}
