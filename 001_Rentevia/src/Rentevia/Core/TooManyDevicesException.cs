/*
 * Key server exception that keeps the server's error code and extra fields. Its Message is always
 * the fixed localized too-many-devices text, whatever the error code.
 */
using Rentevia.Assets.Strings;
using System.Collections.Generic;

namespace Rentevia.Core
{
	public class TooManyDevicesException : KeyServerException
	{
		private string error;
		private Dictionary<string, object> additionalInformation;

		/// <summary>
		/// Both values are stored as given and may be null.
		/// </summary>
		public TooManyDevicesException(string error, Dictionary<string, object> additionalInformation)
		{
			Error = error;
			AdditionalInformation = additionalInformation;
		}

		public string Error
		{
			get { return error; }
			private set { error = value; }
		}

		public Dictionary<string, object> AdditionalInformation
		{
			get { return additionalInformation; }
			private set { additionalInformation = value; }
		}

		public override string Message
		{
			get
			{
				return SecStrings.MSG_AccConnectedToMaxDeviceNumberUnlinkOthersOrUpgrade;
			}
		}
  }
}
