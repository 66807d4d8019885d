/*
 * Collects child content parts in the order they were added and, when a native request body is
 * needed, turns each part into its native form with its headers and wraps them in one framework
 * multipart body. The same progress reporter and cancellation token are handed to every part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;

namespace Fenvivia.Common.Http {
    public class MultipartContent : AbstractHttpContent {

        private readonly List<AbstractHttpContent> _contents = new List<AbstractHttpContent>();

        public MultipartContent() : base() {
            
        }

        protected List<AbstractHttpContent> Contents => _contents;

        public void AddContent(AbstractHttpContent content) {
            Contents.Add(content);
        }

        public override string ToString() {
            // Joins each part's ToString with no separator, so the parts' text runs together.
            return string.Join("", Contents);
        }

        protected override HttpContent CreateNativeHttpContent(IProgress<long> progress, CancellationToken cancellationToken) {
            var multipartContent = new System.Net.Http.MultipartContent();
            foreach (var content in Contents) {
                multipartContent.Add(content.CreateNativeHttpContentWithHeaders(progress, cancellationToken));
            }
            return multipartContent;
        }
    }
}
