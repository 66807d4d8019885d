/*
 * Holds key server settings: a local key file path, refresh and access tokens marked Sensitive,
 * and a client state, joined with settings, reset, partial reset and change notification
 * contracts.
 */
using Rentevia.Core.Storage;
using Newtonsoft.Json;
using Fenvivia.Common;
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Linq;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using Fenvivia.Common.Logging;

namespace Rentevia.Core
{
    public interface IKeyServerSettings : Fenvivia.Common.Storage.Settings.ISettings, IResettable, Fenvivia.Common.Storage.Settings.IPartialResettable, INotifyPropertyChanged
    {
        string LocalKeyFilePath { get; set; }

        [Sensitive]string RefreshToken { get; set; }
        [Sensitive]string AccessToken { get; set; }
        string ClientState { get; set; }
    }
}
