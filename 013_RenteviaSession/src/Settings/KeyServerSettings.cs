/*
 * Holds the key server's location and authentication flags as JSON-named properties. Every setter
 * except RequiresAuth uses the MvvmLight Set helper, which raises PropertyChanged only when the
 * value differs. The base class answers that event by rewriting the settings file once Loaded is
 * true.
 */
using System;
using Rentevia.Core.ISessions.ISettings;

namespace Rentevia.Session.Settings
{
     public class KeyServerSettings : ObservablePersitanceObject<KeyServerSettings>, IKeyServerSettings
     {
          private string _path;
          private string _uri;
          private string _authData;
          private bool _isLocal;
          private bool _hasAuthData;
          private bool _requiresAuth;

          public KeyServerSettings()
          {
              
          }

          [Newtonsoft.Json.JsonPropertyAttribute("path")]
          public string Path
          {
               get { return _path; }
               set { Set(() => Path, ref _path, value); }
          }

          [Newtonsoft.Json.JsonPropertyAttribute("uri")]
          public string Uri
          {
               get { return _uri; }
               set { Set(() => Uri, ref _uri, value); }
          }

          [Newtonsoft.Json.JsonPropertyAttribute("authData")]
          public string AuthData
          {
               get { return _authData; }
               set { Set(() => AuthData, ref _authData, value); }
          }

          [Newtonsoft.Json.JsonPropertyAttribute("isLocal")]
          public bool IsLocal
          {
               get { return _isLocal; }
               set { Set(() => IsLocal, ref _isLocal, value); }
          }

          [Newtonsoft.Json.JsonPropertyAttribute("hasAuthData")]
          public bool HasAuthData
          {
               get { return _hasAuthData; }
               set { Set(() => HasAuthData, ref _hasAuthData, value); }
          }

          [Newtonsoft.Json.JsonPropertyAttribute("requiresAuth")]
          public bool RequiresAuth
          {
               get { return _requiresAuth; }
               // Assigns the field directly, so this raises no PropertyChanged and triggers no
               // save; the new value reaches disk only when a later change to another property
               // calls Save.
               set { _requiresAuth = value; }
          }

          /// <summary>
          /// Until this is called with true, property changes are not written, so filling in values
          /// before marking the object loaded avoids one file write per assignment.
          /// </summary>
          public void SetLoaded(bool loaded)
          {
               Loaded = loaded;
          }
     }
}
