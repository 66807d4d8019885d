/*
 * Base for request bodies. Each subclass builds the framework HttpContent, and
 * CreateNativeHttpContentWithHeaders then applies the stored headers and strips the unwanted ones.
 * Header settings are only collected until that call, so later changes do not reach content
 * already built.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;

namespace Fenvivia.Common.Http
{
    public abstract class AbstractHttpContent
    {
        private Dictionary<string, string> headers;
        private List<string> unwantedHeaders;
        private string name;


        protected AbstractHttpContent()
        {

        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Created on first read. Setting null is allowed, and the next read then starts over with
        /// an empty dictionary.
        /// </summary>
        public Dictionary<string, string> Headers
        {
            get
            {
                if (this.headers == null)
                {
                    this.headers = new Dictionary<string, string>();
                }
                return this.headers;
            }
            set
            {
                this.headers = value;
            }
        }

        public List<string> UnwantedHeaders
        {
            get
            {
                if (this.unwantedHeaders == null)
                {
                    this.unwantedHeaders = new List<string>();
                }
                return this.unwantedHeaders;
            }

        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the key is already present, so each header
        /// name can be added only once per content.
        /// </summary>
        public void AddHeader(KeyValuePair<string, string> header)
        {
            this.Headers.Add(header.Key, header.Value);
        }

        public void AddHeader(string key, string value)
        {
            this.Headers.Add(key, value);
        }

        /// <summary>
        /// Only records the name; the header is taken off the built content after the added headers
        /// have been applied.
        /// </summary>
        public void RemoveHeader(string key)
        {
            this.UnwantedHeaders.Add(key);
        }

        public HttpContent CreateNativeHttpContentWithHeaders(System.IProgress<long> progress, CancellationToken cancellationToken)
        {
            HttpContent httpContent = CreateNativeHttpContent(progress, cancellationToken);
            AddHttpHeaders(httpContent, this.Headers);
            // Removal runs last, so a name that is both added and marked unwanted ends up absent.
            RemoveHttpHeaders(httpContent, this.UnwantedHeaders);
            return httpContent;
        }

        private static HttpContent AddHttpHeaders(HttpContent httpContent, Dictionary<string, string> httpHeaders)
        {
            foreach (KeyValuePair<string, string> header in httpHeaders)
            {
                // Removing first lets a stored header replace a value the framework content set
                // itself, instead of adding a second value.
                if (httpContent.Headers.Contains(header.Key))
                {
                    httpContent.Headers.Remove(header.Key);
                }
                httpContent.Headers.Add(header.Key, header.Value);
            }
            return httpContent;
        }

        private static HttpContent RemoveHttpHeaders(HttpContent httpContent, IEnumerable<string> unwantedHeaders)
        {
            foreach (string header in unwantedHeaders)
            {
                httpContent.Headers.Remove(header);
            }
            return httpContent;
        }

        protected abstract HttpContent CreateNativeHttpContent(System.IProgress<long> progress, CancellationToken cancellationToken);
    }
}
