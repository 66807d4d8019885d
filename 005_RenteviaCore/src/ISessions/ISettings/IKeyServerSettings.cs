/*
 * Key server connection settings: URI, auth data and auth flags, a read-only path and a local
 * flag, with loaded-state and save operations.
 */
using System;
using Rentevia.Common.Types;

namespace Rentevia.Core.ISessions.ISettings
{
    public interface IKeyServerSettings
    {
        String Uri { get; set; }

        String AuthData { get; set; }

        String Path { get; }

        bool IsLocal { get; set; }

        bool HasAuthData { get; set; }

        bool RequiresAuth { get; set; }

        void SetLoaded(bool loaded);

        void Save();
    }
}
