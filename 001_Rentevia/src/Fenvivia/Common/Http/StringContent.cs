/*
 * Wraps a single string as request content and turns it into the framework's string body on
 * demand. Building it from a string also sets the default text content name.
 */
using System;
using System.Net.Http;
using System.Threading;

namespace Fenvivia.Common.Http {
    public class StringContent : AbstractHttpContent {

        private string _contentString;

        public StringContent() : base() {
            
        }

        public StringContent(string contentString) {
            Name = HttpConstants.DefaultTextcontentName;
            ContentString = contentString;
        }

        public string ContentString { get => _contentString; set => _contentString = value; }

        public override string ToString() {
            return ContentString;
        }

        protected override HttpContent CreateNativeHttpContent(IProgress<long> progress, CancellationToken cancellationToken) {
            // An unset or null string yields an empty body.
            return new System.Net.Http.StringContent(ContentString ?? string.Empty);
        }
    }
}
