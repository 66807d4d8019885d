/*
 * Stored key server settings: a local key file path, two tokens marked Sensitive and a client
 * state, with support for partial reset.
 */
using Newtonsoft.Json;
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Settings;
using System.ComponentModel;

namespace Rentevia.Core
{
    public interface IKeyServerSettings : ISettings, IPartialResettable, INotifyPropertyChanged
    {
        string LocalKeyFilePath { get; set; }
        [Sensitive]
        string RefreshToken { get; set; }
        [Sensitive]
        string AccessToken { get; set; }
        string ClientState { get; set; }
    }
}
