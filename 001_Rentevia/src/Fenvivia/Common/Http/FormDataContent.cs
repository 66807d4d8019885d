/*
 * Sends key-value pairs as a URL-encoded form, named with the default form content name. The
 * progress and cancellation arguments are not used for this content.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;

namespace Fenvivia.Common.Http
{
    public class FormDataContent : AbstractHttpContent
    {
        private Dictionary<string, String> content;

        public FormDataContent(Dictionary<String, String> content)
        {
            this.Name = HttpConstants.DefaultFormcontentName;
            // Stores the caller's dictionary itself, so later changes to it show up in the form. A
            // null dictionary is replaced by an empty one on the first read of Content.
            this.SetContent(content);
        }

        public Dictionary<string, string> Content
        {
            get
            {
                if (this.content == null)
                {
                    this.content = new Dictionary<string, string>();
                }
                return this.content;
            }
        }

        private void SetContent(Dictionary<string, string> content)
        {
            this.content = content;
        }

        /// <summary>
        /// Writes one key=value line per pair. For example, {a:1, b:2} gives "a=1" and "b=2", each
        /// followed by a newline.
        /// </summary>
        public override string ToString()
        {
            var s = string.Empty;

            foreach (var kvp in this.Content)
            {
                s += kvp.Key + "=" + kvp.Value;
                s += Environment.NewLine;
            }

            return s;
        }

        protected override HttpContent CreateNativeHttpContent(System.IProgress<long> progress, CancellationToken cancellationToken)
        {
            return new System.Net.Http.FormUrlEncodedContent(this.Content);
        }
    }
}
