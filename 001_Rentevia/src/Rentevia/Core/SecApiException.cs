/*
 * Carries an HTTP status code, an error code, a description and an optional dictionary of extra
 * fields. All are set once in the constructor and are read-only afterwards. No message is passed
 * to the base Exception, so Message is the framework's default text. Callers read the properties
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Rentevia.Core
{
	/**
	 * Exception that is thrown every time KS or KSGW return an error json.
	 */
	public class SecApiException : Exception
	{
		private HttpStatusCode _statusCode;
		private string _error;
		private string _description;
		private Dictionary<string, object> _additionalInformation;

		/// <summary>
		/// additionalInformation defaults to null and is stored as given, so readers must allow for
		/// a null AdditionalInformation.
		/// </summary>
		public SecApiException(HttpStatusCode statusCode, string error, string description, Dictionary<string, object> additionalInformation = null)
		{
			StatusCode = statusCode;
			Error = error;
			Description = description;
			AdditionalInformation = additionalInformation;
		}

		public HttpStatusCode StatusCode
		{
			get { return _statusCode; }
			private set { _statusCode = value; }
		}

		public string Error
		{
			get { return _error; }
			private set { _error = value; }
		}

		public string Description
		{
			get { return _description; }
			private set { _description = value; }
		}

		public Dictionary<string, object> AdditionalInformation
		{
			get { return _additionalInformation; }
			private set { _additionalInformation = value; }
		}
	}
}
