/*
 * Describes a failed proxy connection for display: the given error text is formatted into a
 * localized title, and the suggestion, help link and source are fixed values.
 */
using Rentevia.Assets.Strings;
using System;

namespace Rentevia.Core
{
    /// <summary>
    /// Exception if a proxy connection fails.
    /// </summary>
    public class ProxyConnectionException : SecDetailedException
    {
        /// <summary>
        /// Stored as passed, null included, and read only when Title is built.
        /// </summary>
        private readonly string _cefErrorText;

        public ProxyConnectionException(string cefErrorText)
        {
            _cefErrorText = cefErrorText;
        }

        public override string Title
        {
            get
            {
                return string.Format(SecStrings.LAB_ProxyConnectionFailedX, _cefErrorText);
            }
        }

        public override string RecoverySuggestion
        {
            get
            {
                return SecStrings.MSG_ClickHereForMoreInformation;
            }
        }

        public override string HelpLink
        {
            get
            {
                return Internals.Url_CannotConnect;
            }
        }

        public override string Source
        {
            get
            {
                // Exception.Source normally names the throwing assembly; here it always returns
                // the LAB_KnowledgeBase text.
                return SecStrings.LAB_KnowledgeBase;
            }
        }
    }
}
