/*
 * Carries a stage's result report: a message, a status code and how many elements were handled.
 * Bulker and ExponentialBackoff react to StatusCode, and Bulker uses ElementsProcessed to trim its
 * buffer.
 */
using System;

namespace Fenvivia.Common.Analytics.Pipe.Base
{
    public class DataProcessedEventArgs : EventArgs
    {
        private string _message;
        private AnalyticsStatusCode _statusCode;
        private int _elementsProcessed;

        public DataProcessedEventArgs(string message, AnalyticsStatusCode statusCode)
        {
            Message = message;
            StatusCode = statusCode;
        }

        /// <summary>
        /// This form leaves ElementsProcessed at 0 and StatusCode at the enum's default.
        /// </summary>
        public DataProcessedEventArgs()
        {
        }

        public string Message
        {
            get => _message;
            set => _message = value;
        }

        public AnalyticsStatusCode StatusCode
        {
            get => _statusCode;
            set => _statusCode = value;
        }

        public int ElementsProcessed
        {
            get => _elementsProcessed;
            set => _elementsProcessed = value;
        }
    }
}
