/*
 * Describes one request. The constructor splits the URL into a base URL and an unescaped parameter
 * dictionary, callers then add parameters and headers, and UrlWithParameter escapes them back onto
 * the base when HttpClient sends the request. Authorization defaults to a new HttpAuthorization
 * and redirects are allowed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Fenvivia.Common.Http
{
	public class HttpRequest
	{
		private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();
		private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

		private bool _allowAutoRedirect;
		private HttpAuthorization _httpAuthorization;
		private readonly string _url;
		private readonly HttpMethod _method;
		private AbstractHttpContent _content;

		public HttpRequest(HttpMethod method, string url)
		{
			var (strippetQuery, parameters) = UrlToQueryAndParameters(url);

			_url = strippetQuery;
			_parameters.AddDictionary(parameters);
			_method = method;

			HttpAuthorization = new HttpAuthorization();
			AllowAutoRedirect = true;
		}
		
		public bool AllowAutoRedirect { get => _allowAutoRedirect; set => _allowAutoRedirect = value; }
		public HttpAuthorization HttpAuthorization { get => _httpAuthorization; set => _httpAuthorization = value; }
		public Dictionary<string, string> Parameters => _parameters;
		public Dictionary<string, string> Headers => _headers;
		public string Url => _url;
		public HttpMethod Method => _method;
		public AbstractHttpContent Content { get => _content; set => _content = value; }

		/// <summary>
		/// Both Add methods overwrite an existing key, so the last value wins.
		/// </summary>
		public void AddParameter(string key, string value)
		{
			if (Parameters.ContainsKey(key))
				Parameters[key] = value;
			else
				Parameters.Add(key, value);
		}
		public void AddHeader(string key, string value)
		{
			if (Headers.ContainsKey(key))
				Headers.Remove(key);

			Headers.Add(key, value);
		}
		public string UrlWithParameter()
		{
			var url = new StringBuilder(Url + '?');
			foreach (var parameter in Parameters)
				url.Append(Uri.EscapeDataString(parameter.Key) + '=' + Uri.EscapeDataString(parameter.Value) + '&');

			// remove last '&'
			url.Length--;

			return url.ToString();
		}
		/// <summary>
		/// Keys and non-null values are unescaped once here so that UrlWithParameter escapes them
		/// exactly once. A later duplicate key overwrites an earlier one.
		/// </summary>
		private (string url, Dictionary<string, string> query) UrlToQueryAndParameters(string fullUrl)
		{
			var urlParameters = new Dictionary<string, string>();
			foreach (var parameter in HttpUtils.UrlToParameterDictionary(fullUrl, false))
				urlParameters[Uri.UnescapeDataString(parameter.Key)] = parameter.Value == null ? null : Uri.UnescapeDataString(parameter.Value);
			return (HttpUtils.UrlWithoutParameters(fullUrl), urlParameters);
		}

	}
}
