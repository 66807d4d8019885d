using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using FileStream = Fenvivia.Common.IO.FileStream;

namespace Fenvivia.Common.Http
{
    /// <summary>
    /// Static helpers for URLs, query parameters, headers, downloads and network waits; the class
    /// holds no state of its own.
    /// </summary>
    public static class HttpUtils
    {
        /// <summary>
        /// Logged in place of a download URL; log masking leaves text that starts with it as it is.
        /// </summary>
        public const string LogDownloadUrlPlaceholder = "<download url>";

        /// <summary>
        /// Path of the page an authorization redirects back to, relative to the service's URL.
        /// </summary>
        public const string CallbackPath = "callback";

        /// <summary>
        /// Simple UrlEncoder.
        /// For HTML encoding, use System.Net.WebUtility's Encode function.
        /// </summary>
        /// <returns></returns>
        public static string UrlEncode(string value) => Uri.EscapeDataString(value);

        /// <summary>
        /// Simple UrlDecoder.
        /// </summary>
        /// <returns></returns>
        public static string UrlDecode(string value) => Uri.UnescapeDataString(value);

        /// <summary>
        /// Combines two Url paths,
        /// e.g. url1 ends without '/' while url2 does not start with '/'.
        /// In this case a '/' will be injected between both.
        /// If just one url is of length 0 the other one will be returned unchanged.
        /// If both are of length 0 an empty string will be returned.
        /// If both are empty strings an empty string will be returned.
        /// </summary>
        /// <returns></returns>
        public static string UrlCombine(string url1, string url2)
        {
            // A null argument throws here rather than being treated as empty, so callers must pass
            // strings.
            if (url1.Length == 0)
            {
                return url2;
            }
            else if (url2.Length == 0)
            {
                return url1;
            }
            else
            {
                // Only one separator is removed from each side per character run, so "a//" and
                // "//b" still give "a/b" because TrimEnd and TrimStart strip every trailing or
                // leading slash and backslash.
                url1 = url1.TrimEnd('/', '\\');
                url2 = url2.TrimStart('/', '\\');
                return $"{url1}/{url2}";
            }
        }

        /// <summary>
        ///   Saves the contents of the stream to the given file.
        ///   Should only be used for the message body of large responses.
        /// </summary>
        public static void SaveContentToFile(System.IO.Stream responseStream, CancellationToken cancellationToken, IProgress<long> progress,
            string targetPath)
        {
            // FileMode.Create truncates an existing file, so a partial earlier download is
            // overwritten and never appended to.
            using (var targetFileStream = File.Open(targetPath, FileMode.Create, FileSystemRights.ReadWrite, FileShare.Read, FileFlags.None, FileAttributes.None))
            {
                var totalBytes = 0L;
                var buffer = new byte[65536];
                var bytesRead = 0;
                // Cancellation is only checked after a read returns, so a blocking Read on a
                // stalled stream is not interrupted by the token.
                while ((bytesRead = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                    }

                    targetFileStream.Write(buffer, 0, bytesRead);
                    totalBytes += bytesRead;
                    // Progress reports the running total, not the chunk size; two 65536 byte reads
                    // report 65536 and then 131072.
                    progress?.Report(totalBytes);
                }
            }
        }

        /// <summary>
        ///   Returns a dictionary with parameter name / value pairs from an URI.
        /// </summary>
        /// <param name="uri"> Possibly full uri. </param>
        /// <param name="includeFragmentParameters"> Specifies, whether parameters within the fragment (after '#') should be added to the resulting dictionary </param>
        public static Dictionary<string, string> UrlToParameterDictionary(string uri, bool includeFragmentParameters = false)
        {
            // The optional prefix skips scheme, host and path up to the last slash so only
            // name=value pairs are captured; a name stops at '?' and '#', so the page before the
            // query and the fragment's prefix stay out of it. Pairs with an empty name or value are
            // not matched.
            var regex = new Regex(
                @"(?:^https?://.*/)?[?&]?(?<name>[^&=?#]+)=(?<value>[^&=]+)");

            // Only the first '#' separates the fragment; any further '#' segments are ignored
            // because only Skip(1).First() is used.
            var splitSchemeFromUri = uri.Split('#');
            var urlPart = splitSchemeFromUri.First();

            var parameters = new Dictionary<string, string>();
            AddParamsToDictionaryFromMatches(regex.Matches(urlPart), ref parameters);

            if (includeFragmentParameters && splitSchemeFromUri.Length > 1)
            {
                // A "_#" prefix is prepended so the fragment text does not begin where the regex
                // expects a URL start.
                var fragmentPart = "_#" + splitSchemeFromUri.Skip(1).First();
                AddParamsToDictionaryFromMatches(regex.Matches(fragmentPart), ref parameters);
            }

            return parameters;
        }
        /// <summary>
        ///   Adds the Regex matches to the params
        /// </summary>
        private static void AddParamsToDictionaryFromMatches(MatchCollection matches, ref Dictionary<string, string> parameters)
        {
            // On a duplicate name the first value wins; later occurrences throw ArgumentException,
            // which is swallowed.
            foreach (Match m in matches)
            {
                var name = m.Groups["name"].ToString();
                var value = m.Groups["value"].ToString();
                try
                {
                    parameters.Add(name, value);
                }
                catch (ArgumentException)
                {
                }
            }
        }

        /// <summary>
        /// Removes all query parameters and the fragment from a given url.
        /// This returns null, if the given url ist not wellformed.
        /// </summary>
        public static string UrlWithoutParameters(string url)
        {
            // Null, empty and whitespace input is returned as is rather than being parsed.
            if (string.IsNullOrWhiteSpace(url)) return url;
            try
            {
                var uri = new Uri(url);
                // The query is tried first, so a URL with both query and fragment is cut at the
                // '?' and loses both.
                if (TryGetPartialBase(uri, uri.Query, out var partialBase))
                {
                    return partialBase;
                }
                if (TryGetPartialBase(uri, uri.Fragment, out partialBase))
                {
                    return partialBase;
                }
                // A URL with neither query nor fragment is returned unchanged.
                return url;
            }
            catch
            {
                // Any parse failure, including a relative URL that Uri rejects, yields null.
                return null;
            }

            bool TryGetPartialBase(Uri uri, string query, out string partialBase)
            {
                if (!query.Any())
                {
                    partialBase = null;
                    return false;
                }

                // May not have any including or excluding schemes or hostnames and so on.
                var originalString = uri.OriginalString;
                // When the original string differs from the escaped form, the decoded query is
                // searched for instead so the index lines up with the unescaped original.
                var isUnsafe = uri.AbsoluteUri != originalString;
                var i = originalString.IndexOf(isUnsafe ? UrlDecode(query) : query);
                partialBase = originalString.Substring(0, i);
                return true;
            }
        }

        /// <summary>
        /// Only checks for surrounding double quotes; a weak tag such as W/"x" fails, while a lone
        /// quote character passes since it both starts and ends with one.
        /// </summary>
        public static bool IsValidETag(string etagCandidate)
        {
            if (string.IsNullOrEmpty(etagCandidate))
            {
                return false;
            }
            if (!etagCandidate.StartsWith("\""))
            {
                return false;
            }
            if (!etagCandidate.EndsWith("\""))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        ///   Creates a basic authorization header value. (basic base64 encoded username:password).
        /// </summary>
        public static string CreateBasicAuthorization(string username, string password)
        {
            // A colon inside the username cannot be told apart from the separator once encoded.
            var credentialString = username + ":" + password;
            // The scheme is written in lower case and the credentials are encoded as UTF-8 before
            // Base64.
            return "basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(credentialString));
        }

        /// <summary>
        ///   Checks DNS for up to maxWait seconds, after a second try the request fails
        /// </summary>
        /// <param name="maxWait"> Maximal wait in seconds </param>
        public static void WaitOnNetwork(int maxWait)
        {
            // Polls once per second, so maxWait is roughly the number of seconds waited; zero or
            // negative means a single check with no wait.
            for (var i = 0; (!EnvironmentUtils.IsNetworkAvailable()) && i < maxWait; i++)
            {
                Log.Network.Warn("waiting for network");
                new ManualResetEvent(false).WaitOne(TimeSpan.FromSeconds(1));
            }

            // The final check decides the outcome, so the network becoming available on the last
            // iteration still succeeds.
            if (!EnvironmentUtils.IsNetworkAvailable())
            {
                throw new TimeoutException();
            }
        }

        /// <summary>
        /// Corrects the content-type headers of the specified response.
        /// This is sometimes necessary because .net can't handle some non standard content headers.
        /// It will try to set the UTF-8 charset where potentially the whole content is not a valid utf8 string.
        /// In this case you cannot call "response.Content.ReadAsStringAsync()".
        /// </summary>
        public static void FixContentTypeHeaders(HttpResponseMessage response)
        {
            // Responses without a Content-Type header are left untouched.
            if (!response.Content.Headers.TryGetValues("Content-Type", out var contentTypeValues))
            {
                return;
            }
            // there shouldn't be more than one content type header value but just in case we iterate over all of them
            foreach (var contentTypeHeaderValue in contentTypeValues)
            {
                if (contentTypeHeaderValue.Contains("charset"))
                {
                    var correctedContentType = Regex.Replace(contentTypeHeaderValue, "charset=[^;]*", "charset=utf-8");
                    // The header is removed and re-added so the corrected value replaces the
                    // original instead of being appended.
                    response.Content.Headers.Remove("Content-Type");
                    response.Content.Headers.Add("Content-Type", correctedContentType);
                }
            }
        }

        public static string GetRenteviaUserAgent()
        {
            return "RenteVia/" + EnvironmentUtils.GetRenteviaVersion();
        }
    }
}
