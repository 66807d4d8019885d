/*
 * Reports that the account has reached its device limit. It keeps the caller's error string and
 * extra data, while Message always returns one fixed SecStrings text.
 */
namespace Rentevia.Core
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using Rentevia.Assets.Strings;

    public class TooManyDevicesException : KeyServerException
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string error;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, object> additionalInformation;

        /// <summary>
        /// Both arguments are stored as given, with no checks, so either may be null. The
        /// dictionary is kept by reference, not copied.
        /// </summary>
        public TooManyDevicesException(string error, Dictionary<string, object> additionalInformation)
        {
            this.Error = error;
            this.AdditionalInformation = additionalInformation;
        }

        public string Error
        {
            get { return this.error; }
            private set { this.error = value; }
        }

        public Dictionary<string, object> AdditionalInformation
        {
            get { return this.additionalInformation; }
            private set { this.additionalInformation = value; }
        }

        public override string Message
        {
            // Message ignores Error and AdditionalInformation, so a caller that needs those
            // details must read the properties directly.
            get { return SecStrings.MSG_AccConnectedToMaxDeviceNumberUnlinkOthersOrUpgrade; }
        }
    }
}
