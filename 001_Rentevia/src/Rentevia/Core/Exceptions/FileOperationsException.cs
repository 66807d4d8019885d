/*
 * Exceptions for file operations that carry a title and a severity for display. By default they
 * use the generic error title and Error severity. Subclasses override the message, or, like the
 * on-demand variant, all three from constructor values.
 */
using Rentevia.Assets.Strings;
using System;

namespace Rentevia.Core.Exceptions
{
  public class FileOperationsException : Exception
  {
    protected FileOperationsException() : base()
    {
    }

    protected FileOperationsException(string message, Exception inner) : base(message, inner) { }

    public virtual string Title
    {
      get
      {
        return SecStrings.LAB_RenteviaError;
      }
    }

    public virtual Severities Severity
    {
      get
      {
        return Severities.Error;
      }
    }

    public enum Severities
    {
      Error,
      Info,
      Warning
    }
  }

  public class FileReadException : FileOperationsException
  {
    /// <summary>
    /// The message is the localized text, a space, then the inner exception's message; a null inner
    /// exception throws here.
    /// </summary>
    public FileReadException(Exception inner) : base(string.Format(SecStrings.MSG_ErrorLoadingCustomRandomFile + " {0}", inner.Message), inner) { }
  }

  public class InvalidHeaderLengthException : FileOperationsException { }
  public class NoKeyRemainingException : FileOperationsException
  {
    public NoKeyRemainingException() : base()
    {
    }

    public override string Message => SecStrings.MSG_CustomKeysNoBytesLeft;
  }

  public class OnDemandFileOperationsException : FileOperationsException
  {
    private readonly string _title;
    private readonly string _message;
    private readonly Severities _severity;

    /// <summary>
    /// Title, message and severity are kept as given, with no fallback to the defaults.
    /// </summary>
    public OnDemandFileOperationsException(string title, string message, Severities severity) {
      _title = title;
      _message = message;
      _severity = severity;
    }

    public override string Title => _title;

    public override string Message => _message;

    public override Severities Severity => _severity;
  }
}
