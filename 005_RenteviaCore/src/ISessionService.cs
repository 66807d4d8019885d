/*
 * Entry points that turn what the user enters into a registered account or an open session.
 * CreateUser takes the raw registration input and returns a ValidationResult holding a string, and
 * the GetSession overloads and ChangePasswordAndGetSession build on credentials plus the
 * application, root folder, volume and key server settings. Passwords travel as SecureString
 * throughout.
 */
using System.Globalization;
using Rentevia.Core.ISessions.ISettings;
using GalaSoft.MvvmLight.Messaging;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Common.Types;
using Rentevia.Core.IEncryption;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.IKeyServer;
using Rentevia.Core.ISessions;
using Rentevia.Core.IUserManagment;

namespace Rentevia.Core
{
    public interface ISessionService
    {
        /// <summary>
        /// Takes both the password and its confirmation. generateKeys defaults to true, and
        /// privateKeyPem and encodedAesKey default to null, which allows existing key material to
        /// be handed in instead.
        /// </summary>
        Task<ValidationResult<string>> CreateUser(string firstname, string lastname, string email,
            SecureString password, SecureString passwordConfirmation,
            RegionInfo country, IKeyServerSettings keyServerSettings, bool newsletterSignUp, CancellationToken cancellationToken, bool generateKeys = true, string privateKeyPem = null, string encodedAesKey = null);

        /// <summary>
        /// Credential-based overload that wraps the session in a ValidationResult; it distinguishes
        /// the selected key server settings from the configured ones.
        /// </summary>
        Task<ValidationResult<ISession>> GetSession(string email, SecureString password, bool storePassword, IApplicationSettings applicationSettings,
            IRootFolderSettings rootFolderSettings, IVolumeSettings volumeSettings, IKeyServerSettings selectedKeyserverSettings, IKeyServerSettings configuredKeyServerSettings, CancellationToken token);

        /// <summary>
        /// Overload that takes no email or password and returns the ISession directly, with no
        /// ValidationResult around it.
        /// </summary>
        Task<ISession> GetSession(IApplicationSettings applicationSettings, IRootFolderSettings rootFolderSetting,
            IVolumeSettings volumeSettings, IKeyServerSettings keyServerSettings,
            CancellationToken token);

        /// <summary>
        /// Returns a plain ValidationResult with no session in it. It receives two
        /// CancellationToken parameters, token and cancellationToken, so callers must supply both,
        /// along with the two input rows as SecureString.
        /// </summary>
        Task<ValidationResult> ChangePasswordAndGetSession(string email, SecureString password,
            bool storePassword, IApplicationSettings applicationSettings,
            IRootFolderSettings rootFolderSettings, IVolumeSettings volumeSettings,
            IKeyServerSettings selectedKeyServer, IKeyServerSettings configuredKeyServer, CancellationToken token,
            SecureString firstRowInputSecureString, SecureString secondRowInputSecureString,
            bool passwordExpired, object userObject, CancellationToken cancellationToken);
    }
}
