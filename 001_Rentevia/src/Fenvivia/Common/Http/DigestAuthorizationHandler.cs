using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Http.Exceptions;

namespace Fenvivia.Common.Http
{
    /// <summary>
    /// Handles DigestAuthentication.
    /// </summary>
    public class DigestAuthorizationHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DigestAuthorizationHandler" /> class.
        /// </summary>
        public DigestAuthorizationHandler() { }

        /// <summary>
        /// Computes the digest headers to use for authentication.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="entityBody">The body of the request.</param>
        /// <param name="method">The send method.</param>
        /// <param name="wwwAuthenticateHeader">Value of the Www-Authenticate header of the response.</param>
        /// <param name="requestUri">The requested url.</param>
        /// <returns>The digest value to include in the new "Authorization" header.</returns>
        public static string ComputeDigestHeader(string username, string password, string entityBody, HttpMethod method, string wwwAuthenticateHeader, Uri requestUri)
        {
            // Nonce and realm are required; their absence throws. The qop is chosen depending on
            // whether a body exists, because auth-int hashes the body.
            string nonce = ExtractValueFromWwwAuthenticateHeader("nonce", wwwAuthenticateHeader);
            string realm = ExtractValueFromWwwAuthenticateHeader("realm", wwwAuthenticateHeader);
            string qop = DetectQopValue(wwwAuthenticateHeader, (entityBody != null));

            // The digest uri must match the request target exactly, path plus query, or the server
            // computes a different hash.
            string digestUri = requestUri.AbsolutePath + requestUri.Query;

            string algorithm = null;
            var hashAlgorithm = ParseAlgorithmFromWwwAuthenticateHeader(wwwAuthenticateHeader, out algorithm);

            StringBuilder authorization = new StringBuilder("Digest username=\"" + username + "\", realm=\"" + realm + "\", nonce=\"" + nonce + "\", uri=\"" + digestUri + "\"");
            if (algorithm != null)
            {
                authorization.Append(", algorithm=" + algorithm);
            }
            var response = ComputeDigest(username, password, entityBody, method.ToString(), nonce, realm, qop, digestUri, hashAlgorithm);
            // Note that ComputeDigest returns its own "Digest response=\"...\"" text; the scheme
            // word is dropped before it is appended after this prefix.
            authorization.Append(", " + response.Substring("Digest ".Length));
            return authorization.ToString();
        }

        private static string ComputeDigest(string username, string password, string entityBody, string httpMethod, string nonce, string realm, string qop, string digestUri, IDigestHashAlgorithm algorithm)
        {
            // Session variants hash the nonce and cnonce into A1, and a cnonce is generated only
            // when a qop is present.
            if (algorithm.IsSession && String.IsNullOrEmpty(qop))
            {
                // Is algorithm with session but has no qop to compute the A1
                throw new Exception("qop is missing for the selected hash algorithm.");
            }

            var cnonceClause = String.Empty;
            var cnonce = String.Empty;
            if (!String.IsNullOrEmpty(qop))
            {
                // 8 random bytes give a 12-char Base64 cnonce per call. The nonce count is always
                // 1 (nc=1 in the header, "00000001" in the hash), so every header uses a new
                // cnonce.
                cnonce = System.Convert.ToBase64String(Cryptography.Random.GetBytes(8), 0, 8);
                cnonceClause = ", qop=" + qop + ", nc=1, cnonce=\"" + cnonce + "\"";
            }

            // Compute A1
            var a1 = username + ":" + realm + ":" + password;
            if (algorithm.IsSession)
            {
                a1 = algorithm.ComputeHash(a1) + ":" + nonce + ":" + cnonce;
            }

            // Compute A2
            var a2 = httpMethod + ":" + digestUri;
            if (String.Equals(qop, "auth-int"))
            {
                a2 = a2 + ":" + algorithm.ComputeHash(entityBody);
            }
            // Without qop: response = H(H(A1):nonce:H(A2)). With qop:
            // H(H(A1):nonce:nc:cnonce:qop:H(A2)).
            var unhashedV = String.IsNullOrEmpty(qop) ? nonce + ":" + algorithm.ComputeHash(a2) : nonce + ":00000001:" + cnonce + ":" + qop + ":" + algorithm.ComputeHash(a2);

            return "Digest response=\"" + algorithm.ComputeHash(algorithm.ComputeHash(a1) + ":" + unhashedV) + "\"" + cnonceClause;
        }

        private static string ExtractValueFromWwwAuthenticateHeader(string parameter, string wwwAuthenticateHeader)
        {
            // Matches the first occurrence of "parameter=" anywhere in the header, quoted or not.
            // A quoted value runs to its closing quote; an unquoted value stops at a comma or whitespace.
            var regex = new System.Text.RegularExpressions.Regex(parameter + @"=(?:""(?<value>[^""]*)""|(?<value>[^"",\s]*))");
            var match = regex.Match(wwwAuthenticateHeader);
            if (!match.Success)
            {
                throw new Exception("Missing " + parameter + " in WwwAuthenticate header");
            }
            return match.Result("${value}");
        }

        private static IDigestHashAlgorithm ParseAlgorithmFromWwwAuthenticateHeader(string authenticateHeaderValue, out string algorithmString)
        {
            var regex = new System.Text.RegularExpressions.Regex("algorithm=(?<value>[^\",]*|\"[^\"]*\")", RegexOptions.IgnoreCase);
            var match = regex.Match(authenticateHeaderValue);
            if (!match.Success)
            {
                // No algorithm specified, assume MD5
                algorithmString = null;
                return new Md5HashAlgorithm(false);
            }

            // The value is lowercased so "MD5-sess" and "md5-sess" are treated the same. The
            // original casing is not kept for the outgoing header either.
            var algorithm = match.Result("${value}").Trim().Trim('\"', ',').ToLower();
            algorithmString = algorithm;
            IDigestHashAlgorithm hashAlgorithm;
            switch (algorithm)
            {
                case ("md5-sess"):
                    hashAlgorithm = new Md5HashAlgorithm(true);
                    break;
                case ("md5"):
                    hashAlgorithm = new Md5HashAlgorithm(false);
                    break;
                // Only MD5 and MD5-sess are supported; any other algorithm throws, and the request
                // cannot be authenticated.
                default:
                    throw new Exception("Unsupported algorithm: " + algorithm + ".");
            }
            return hashAlgorithm;
        }

        private static String DetectQopValue(string authenticateHeaderValue, bool hasEntityBody)
        {
            // A header with no qop falls back to the qop-less legacy digest form.
            List<String> offeredQops;
            try
            {
                offeredQops = ExtractValueFromWwwAuthenticateHeader("qop", authenticateHeaderValue).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList();
            }
            catch (Exception)
            {
                return String.Empty;
            }

            // auth-int is used only when there is a body to hash. An empty entry, from a header
            // such as qop="", allows the qop-less form.
            if (offeredQops.Contains("auth-int") && hasEntityBody) return "auth-int";
            if (offeredQops.Contains("auth")) return "auth";
            if (offeredQops.Contains(String.Empty)) return String.Empty;

            if (offeredQops.Contains("auth-int")) throw new Exception($"The server expects integrity but the request has no content.");

            throw new Exception($"Unsupported qop: {String.Join(", ", offeredQops)}. One of {String.Join(", ", Environment.NewLine)} requires implementation.");
        }
    }
}
