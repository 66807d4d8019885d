/*
 * Builds proxy settings as key/value pairs from a WebProxy. From reads the bypass list twice. The
 * first pass finds which of https, http and ftp are bypassed as whole schemes, and those schemes
 * are left out of "proxy-server". The second pass turns host patterns back into wildcard entries
 * for "proxy-bypass-list". Both passes only recognise entries built from the regex fragments in
 * the constants.
 */
using Rentevia.Core.Annotations;
using Fenvivia.Common;

using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Rentevia.UI.WPF
{
    public class CefProxySettings : List<KeyValuePair<string, string>>
    {
        [NotNull]
        private static readonly string[] Schemes = { "https", "http", "ftp" };
        private const string RegexStart = "^";
        private const string Trailing = "(?::[0-9]{1,5})?$";
        private const string TrailingForScheme = "://.*(?::[0-9]{1,5})?$";
        private const string Leading = "^(?:.*://)?";

        private void Add([NotNull] string key, [NotNull] string value)
        {
            Add(new KeyValuePair<string, string>(key, value));
        }

        [NotNull]
        public static CefProxySettings From([CanBeNull] WebProxy proxy)
        {
            var settings = new CefProxySettings();
            // A null proxy turns proxying off explicitly.
            if (proxy == null)
            {
                settings.Add("no-proxy-server", "1");
                return settings;
            }
            // An address-less proxy adds no keys at all, unlike the null case.
            if (proxy.Address == null)
                return settings;
            var schemes = GetProxySchemesFromBypassList(proxy.BypassList);
            var uri = proxy.Address;
            // With host "p" and port 8080 and only ftp bypassed, this yields
            // "https=p:8080;http=p:8080". If every scheme is bypassed the list is empty and no
            // proxy is used.
            if (!schemes.Any())
            {
                settings.Add("no-proxy-server", "1");
                return settings;
            }
            settings.Add("proxy-server", !schemes.Any() ? $"{uri.Host}:{uri.Port}" : string.Join(";", schemes.Select(scheme => $"{scheme}={uri.Host}:{uri.Port}")));
            // Scheme-only entries fail ParseBypassEntry, so they affect only the scheme list, not
            // this one.
            var bypassList = GetParsedBypassList(proxy.BypassList);
            if (!bypassList.Any())
                return settings;
            settings.Add("proxy-bypass-list", string.Join(";", bypassList));
            return settings;
        }

        [NotNull]
        private static string[] GetProxySchemesFromBypassList([NotNull] IEnumerable<string> bypassList)
        {
            // A scheme stays proxied unless some bypass entry parses to it; Except also drops
            // duplicates.
            return Schemes.Except(bypassList.Select(ParseScheme).Where(it => it != null)).ToArray();
        }

        [NotNull]
        private static string[] GetParsedBypassList([NotNull] IEnumerable<string> bypassList)
        {
            return bypassList.Select(ParseBypassEntry).Where(it => it != null).ToArray();
        }

        [CanBeNull]
        private static string ParseScheme([NotNull] string proxyBypassRegex)
        {
            if (!proxyBypassRegex.StartsWith(RegexStart) || proxyBypassRegex.StartsWith(Leading) || !proxyBypassRegex.EndsWith(TrailingForScheme))
                return null;
            return Schemes.FirstOrDefault(it => proxyBypassRegex.Substring(1).CaseInsensitiveStartsWith(it));
        }

        [CanBeNull]
        private static string ParseBypassEntry([NotNull] string proxyBypassRegex)
        {
            // TrailingForScheme also ends with Trailing, so the last check is what keeps scheme
            // entries out.
            if (!proxyBypassRegex.StartsWith(RegexStart) || !proxyBypassRegex.EndsWith(Trailing) || proxyBypassRegex.EndsWith(TrailingForScheme))
                return null;
            // "^(?:.*://)?.*\.example\.com(?::[0-9]{1,5})?$" loses its prefix and port group to
            // give ".*\.example\.com", then becomes "*.example.com"; TrimStart removes the bare
            // "^" of entries without the Leading group.
            return proxyBypassRegex.Replace(Leading, string.Empty)
                .Replace(Trailing, string.Empty)
                .TrimStart(RegexStart.ToCharArray())
                .Replace(".*", "*").Replace("\\.", ".");
        }
    }
}
