using Fenvivia.Common.Cryptography;
using System;

namespace Rentevia.Core.Domain
{
  /// <summary>
  /// Each constructor fills only its own fields. All others stay null or false.
  /// </summary>
  public class UserCredentials
  {
    private readonly IAesKey _passphraseKey;
    public IAesKey PassphraseKey
    {
      get
      {
        return _passphraseKey;
      }
    }

    /// <summary>
    /// Token-based login. The local key file fields stay null.
    /// </summary>
    public UserCredentials(IAesKey passphraseKey, string accessToken, string refreshToken, string clientState = null, bool tryOffline = false)
    {
      _passphraseKey = passphraseKey;
      _AccessToken = accessToken;
      _RefreshToken = refreshToken;
      _TryOffline = tryOffline;
      _ClientState = clientState;
    }

    // Equivalent to the payed key file type of BC with a key in AES256 stored in *.bckey file.
    public UserCredentials(IAesKey passphraseKey, string localKeyFilePath) {
      _passphraseKey = passphraseKey;
      _LocalKeyFilePath = localKeyFilePath;
    }

    // Equivalent to the free local key file type that is encrypted by a passphrase known by the user.
    public UserCredentials(string localKeyFilePassphrase, string localKeyFilePath) {
      _LocalKeyFilePassphrase = localKeyFilePassphrase;
      _LocalKeyFilePath= localKeyFilePath;
    }

    // A sign-in with e-mail and password (the command line's), in a local key file when a path is given.
    public UserCredentials(string email, string password, bool rememberPassword, string localKeyFilePath)
    {
      _Email = email;
      _LocalKeyFilePassphrase = password;
      _RememberPassword = rememberPassword;
      _LocalKeyFilePath = localKeyFilePath;
    }

    private readonly string _Email;
    public string Email
    {
      get
      {
        return _Email;
      }
    }

    private readonly bool _RememberPassword;
    public bool RememberPassword
    {
      get
      {
        return _RememberPassword;
      }
    }

    // Something went wrong retrieving the valid user credentials during sync step in UserManagementService
    public UserCredentials(string localKeyFilePath, Exception exception, bool tryOffline = false)
    {
      _LocalKeyFilePath = localKeyFilePath;
      _Exception = exception;
      _TryOffline = tryOffline;
    }

    private readonly string _AccessToken;
    public string AccessToken
    {
      get
      {
        return _AccessToken;
      }
    }

    private readonly string _RefreshToken;
    public string RefreshToken
    {
      get
      {
        return _RefreshToken;
      }
    }

    private readonly bool _TryOffline;
    public bool TryOffline
    {
      get
      {
        return _TryOffline;
      }
    }

    private readonly string _LocalKeyFilePassphrase;
    public string LocalKeyFilePassphrase
    {
      get
      {
        return _LocalKeyFilePassphrase;
      }
    }

    private readonly string _LocalKeyFilePath;
    public string LocalKeyFilePath
    {
      get
      {
        return _LocalKeyFilePath;
      }
    }

    private readonly Exception _Exception;
    public Exception Exception
    {
      get
      {
        return _Exception;
      }
    }

    private readonly string _ClientState;
    public string ClientState
    {
      get
      {
        return _ClientState;
      }
    }
  }
}
