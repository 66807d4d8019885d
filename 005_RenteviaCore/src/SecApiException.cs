/*
 * Carries a failed API call's HTTP status code, error string, description and optional extra data
 * as properties that are set once in the constructor. It neither overrides Message nor passes any
 * text to the Exception base, so Message is the framework's default text and callers must read the
 * properties for the details.
 */
namespace Rentevia.Core
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Net;
    using Fenvivia.Common.Helpers;

    public class SecApiException : Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HttpStatusCode statusCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string error;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, object> additionalInformation;

        /// <summary>
        /// additionalInformation defaults to null, so AdditionalInformation stays null unless a
        /// dictionary is supplied; a supplied dictionary is stored by reference. No argument is
        /// validated.
        /// </summary>
        public SecApiException(HttpStatusCode statusCode, string error, string description, Dictionary<string, object> additionalInformation = null)
        {
            this.StatusCode = statusCode;
            this.Error = error;
            this.Description = description;
            this.AdditionalInformation = additionalInformation;
        }

        /// <summary>
        /// Every setter is private, so these values can only come from the constructor.
        /// </summary>
        public HttpStatusCode StatusCode
        {
            get { return this.statusCode; }
            private set { this.statusCode = value; }
        }

        public string Error
        {
            get { return this.error; }
            private set { this.error = value; }
        }

        public string Description
        {
            get { return this.description; }
            private set { this.description = value; }
        }

        public Dictionary<string, object> AdditionalInformation
        {
            get { return this.additionalInformation; }
            private set { this.additionalInformation = value; }
        }
    }
}
