/*
 * Carries the title, description and exception of an error message shown by view models.
 */
using System;
using Rentevia.Assets.Strings;
using Fenvivia.Common.Http.Exceptions;

namespace Rentevia.UI.ViewModels
{
    public class ErrorEventArgs : EventArgs
    {
        public string Description;
        public Exception Exception;
        public string Title;

        /// <summary>
        /// Title is the insecure-connection text for an SSL exception and the unknown-error text
        /// otherwise, including for null. An AggregateException is stored as its InnerException,
        /// yet Description still takes the outer exception's message. A null exception gives an
        /// empty description and a null Exception.
        /// </summary>
        public ErrorEventArgs(Exception exception)
        {
            if (exception is InvalidSSLException)
            {
                this.Title = SecStrings.LAB_ThisIsNoSecureConnection;
            }

            if (this.Title == null)
            {
                this.Title = SecStrings.MSG_UnknownError;
            }

            if (exception is AggregateException)
            {
                this.Exception = exception.InnerException;
            }
            else
            {
                this.Exception = exception;
            }

            this.Description = exception == null ? string.Empty : exception.Message;
        }

        public ErrorEventArgs(string description)
        {
            this.Title = SecStrings.MSG_UnknownError;
            this.Description = description;
        }

        public ErrorEventArgs(string title, string description)
        {
            this.Title = title;
            this.Description = description;
        }

        /// <summary>
        /// The exception constructor runs first, so its unwrapping and description still apply and
        /// only the title is replaced.
        /// </summary>
        public ErrorEventArgs(string title, Exception exception)
            : this(exception)
        {
            this.Title = title;
        }

        public ErrorEventArgs(string title, string description, Exception exception)
            : this(exception)
        {
            this.Title = title;
            this.Description = description;
        }
    }
}
