/*
 * Event data naming a path, a provider loader or both. Either one may be null. ProviderName is
 * computed on each read from the provider's display name.
 */
using System;
using Rentevia.Core.Annotations;

namespace Rentevia.Desktop.Locations
{
    public class LocationMissingEventArgs : EventArgs
    {
        private readonly string _path;
        private readonly AbstractProviderLoader _provider;

        public LocationMissingEventArgs([NotNull] string path, [CanBeNull] AbstractProviderLoader provider = null)
        {
            _path = path;
            _provider = provider;
        }

        /// <summary>
        /// Provider-only form; Path stays null, so handlers must check it.
        /// </summary>
        public LocationMissingEventArgs([NotNull] AbstractProviderLoader provider)
        {
            _provider = provider;
            _path = null;
        }

        [CanBeNull]
        public string Path => _path;

        [CanBeNull]
        public AbstractProviderLoader Provider => _provider;

        [CanBeNull]
        public string ProviderName => _provider?.GetDisplayName();
    }
}
