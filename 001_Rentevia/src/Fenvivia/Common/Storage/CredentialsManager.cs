/*
 * Finds, prompts for, stores and removes proxy login credentials in the Windows credential store.
 * GetProxyAuthCredentials looks for a stored entry under each target naming scheme in turn. Only
 * when none exists may it show a credential dialog, and it saves the dialog's result under the
 * app-specific target and returns it. InvalidateProxyAuthCredentials deletes the legacy and
 * app-specific entries for a proxy. Both run under one lock, which also guards the per-session set
 * of proxies whose prompt was canceled.
 */
using Rentevia.Assets.Strings;
using CredentialManagement;
using Fenvivia.Common.Logging;
using System;
using System.Collections.Generic;
using System.Net;

namespace Fenvivia.Common.Storage
{
    /// <summary>
    /// encapsulates Win32 CredMan API
    /// documentation at (outdated): http://support.microsoft.com/kb/263504
    /// </summary>
    public static class CredentialsManager
    {
        /// <summary>
        /// Serializes lookups, prompts, saves and deletes, and guards the HashSet below, which is
        /// not thread-safe.
        /// </summary>
        static readonly object mGlobalLock = new object();

        /// <summary>
        /// Proxies whose prompt was canceled in this process; nothing here removes entries, so with
        /// NoPromptAfterCancel a proxy is not prompted again until restart.
        /// </summary>
        private static readonly HashSet<Proxy> mNoPromptAfterCancelAfterStartupFor = new HashSet<Proxy>();

        private static NetworkCredential CreateNetworkCredential(Credential credential)
        {
            return new NetworkCredential(credential.Username, credential.Password);
        }

        public static NetworkCredential GetProxyAuthCredentials(Proxy proxy, Options options = Options.PromptIfNotStored)
        {
            lock (mGlobalLock)
            {
                // A stored credential under any naming scheme is returned before any option is
                // checked, so it is used even when prompting is off.
                var credential = GetCredential(proxy);
                if (credential != null)
                {
                    Log.Network.Info("CredentialsManager: Found credential ({0} - Scope: {1}) in Windows Credential Manager", (credential.Target, credential.PersistanceType));
                    return CreateNetworkCredential(credential);
                }

                // The default options include this flag; passing only NoPromptAfterCancel, or no
                // flags, makes a missing credential return null without a dialog.
                if (!options.HasFlag(Options.PromptIfNotStored))
                {
                    Log.Network.Info($"CredentialsManager: No credential found. Skip prompt", null);
                    return null;
                }

                // The cancel set is filled on every cancel but consulted only when this flag is
                // passed.
                if (options.HasFlag(Options.NoPromptAfterCancel) && mNoPromptAfterCancelAfterStartupFor.Contains(proxy))
                {
                    Log.Network.Info($"CredentialsManager: Reuse cancel from this session, abort", null);
                    return null;
                }

                Log.Network.Info($"CredentialsManager: No credential found. Prompt for credentials", null);

                var prompt = new VistaPrompt
                {
                    Domain = proxy.Host,
                    ShowSaveCheckBox = true,
                    Title = SecStrings.LAB_BcProxyAuthRequired,
                    Message = string.Format(SecStrings.MSG_EnterCredentialsForProxyX, proxy.Host),
                    GenericCredentials = true
                };

                // Any result other than OK counts as a cancel and is remembered for this proxy,
                // even when NoPromptAfterCancel was not requested.
                if (prompt.ShowDialog() != DialogResult.OK)
                {
                    Log.Network.Info($"CredentialsManager: Cancel credential prompt", null);
                    mNoPromptAfterCancelAfterStartupFor.Add(proxy);
                    return null;
                }

                // A checked save box stores the credential with enterprise persistence; otherwise
                // it lasts only for the logon session.
                var saveBehaviour = prompt.SaveChecked
                    ? PersistanceType.Enterprise
                    : PersistanceType.Session;

                credential = new Credential(prompt.Username, prompt.Password, CredentialScopeString(proxy, CredentialScope.App), CredentialType.Generic)
                {
                    PersistanceType = saveBehaviour
                };

                // The credential is returned even if saving fails; the outcome is only logged.
                var success = credential.Save();
                Log.Network.Info("CredentialsManager: Use credential prompt result ({0}, scope: {1}, success: {2})", (credential.Target, credential.PersistanceType, success));
                return CreateNetworkCredential(credential);
            }
        }

        public static bool InvalidateProxyAuthCredentials(Proxy proxy)
        {
            lock (mGlobalLock)
            {
                // try invalidate legacy credential
                var credentialLegacy = new Credential
                {
                    Target = CredentialScopeString(proxy, CredentialScope.AppLegacy)
                };
                // The legacy entry is removed when present, but that result does not affect the
                // return value.
                if (credentialLegacy.Exists() && credentialLegacy.Delete())
                {
                    Log.Network.Info("CredentialsManager: Invalidate legacy credential ({0}, scope: {1})", (credentialLegacy.Target, credentialLegacy.PersistanceType));
                }

                // try invalidate current credential
                var credential = new Credential
                {
                    Target = CredentialScopeString(proxy, CredentialScope.App)
                };
                // Returns true only when the app-specific entry existed and was deleted; the two
                // global-scope entries are not touched.
                if (!credential.Exists())
                {
                    return false;
                }

                if (!credential.Delete())
                {
                    Log.Network.Warn("CredentialsManager: Can't invalidate credential ({0}, scope: {1})", (credential.Target, credential.PersistanceType));
                    return false;
                }

                Log.Network.Info("CredentialsManager: Invalidate credential ({0}, scope: {1})", (credential.Target, credential.PersistanceType));
                return true;
            }
        }

        public class Proxy
        {
            private readonly string mHost;
            private readonly int mPort;

            public Proxy(string host, int port)
            {
                mHost = host;
                mPort = port;
            }

            public string Host => mHost;
            public int Port => mPort;

            /// <summary>
            /// Two proxies are equal only when they have the exact same runtime type, matching
            /// hosts (compared ignoring case) and equal ports; the cancel HashSet relies on this.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                if (obj.GetType() != GetType()) return false;
                var other = (Proxy)obj;
                return Host.CaseInsensitiveEquals(other.Host) && Port == other.Port;
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Hashes the host with OrdinalIgnoreCase so hosts that differ only in letter
                    // case get the same hash; a null host contributes 0, and unchecked lets the
                    // multiply wrap on overflow.
                    return ((mHost != null) ? StringComparer.OrdinalIgnoreCase.GetHashCode(mHost) : 0) * 397 ^ mPort;
                }
            }
        }

        [Flags]
        public enum Options
        {
            /// <summary>
            /// Each flag is a distinct bit, so the two can be combined.
            /// </summary>
            PromptIfNotStored = 1 << 0,
            NoPromptAfterCancel = 1 << 1
        }

        private enum CredentialScope
        {
            /// <summary>
            /// Declaration order is the lookup order in GetCredential, because Enum.GetValues
            /// returns these values in ascending order.
            /// </summary>
            AppLegacy,
            App,
            GlobalHostAndPort,
            GlobalHost,
        }

        static string CredentialScopeString(Proxy proxy, CredentialScope scope)
        {
            switch (scope)
            {
                case CredentialScope.AppLegacy:
                    return string.Format("{0}|{1}", proxy.Host, proxy.Port);
                case CredentialScope.App:
                    return "Rentevia:" + proxy.Host;
                case CredentialScope.GlobalHostAndPort:
                    return string.Format("others://{0}:{1}", proxy.Host, proxy.Port);
                case CredentialScope.GlobalHost:
                    return proxy.Host;
                default:
                    // Reached only if a scope value has no case above.
                    throw new ArgumentOutOfRangeException("case statement missing for CredentialScope");
            }
        }

        /// <summary>
        /// searches Windows Credentials Manager by all matching scopes
        /// </summary>
        private static Credential GetCredential(Proxy proxy)
        {
            // The first scope whose target loads wins, so a legacy entry is preferred over the
            // app-specific one, and the bare-host entry is tried last.
            foreach (var scopeEnum in (CredentialScope[])Enum.GetValues(typeof(CredentialScope)))
            {
                var credential = new Credential
                {
                    Target = CredentialScopeString(proxy, scopeEnum)
                };
                if (credential.Load())
                {
                    return credential;
                }
            }

            return null;
        }
    }
}
