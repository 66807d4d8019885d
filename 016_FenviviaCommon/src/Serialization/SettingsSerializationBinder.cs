/*
 * Limits Json.NET type-name handling to a fixed allow-list of full type names covering keys,
 * credentials, crypto configurations, file versions, two-factor messages and small value types. On
 * write, only the full type name is emitted, with no assembly name. On read, that name is looked
 * up in a dictionary built from the list, and any name not in it binds to null. The dictionary is
 * built once per binder, when the binder is constructed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Rentevia.Common;
using Rentevia.Core.Annotations;
using Rentevia.Core.Security.RSA;
using Newtonsoft.Json.Serialization;

namespace Fenvivia.Common.Serialization
{
    public class SettingsSerializationBinder : ISerializationBinder
    {
        /// <summary>
        /// Order does not matter, but every entry must be distinct, because ToDictionary throws on
        /// a repeated key and constructing any binder would then fail. A type left out here can
        /// still be written by BindToName but cannot be read back.
        /// </summary>
        private static readonly string[] SupportedTypes =
        {
            typeof(RsaPrivateKeyUnverified).FullName,
            typeof(RsaPrivateKey).FullName,
            typeof(RsaPublicKey).FullName,
            typeof(RsaKeyPair).FullName,
            typeof(Fenvivia.Common.Storage.AccessCodeCredential).FullName,
            typeof(Fenvivia.Common.Storage.AppTokenCredential).FullName,
            typeof(Fenvivia.Common.Storage.EmailPasswordCredential).FullName,
            typeof(Fenvivia.Common.Storage.FacebookTokenCredential).FullName,
            typeof(Fenvivia.Common.Storage.SlimAccessCodeCredential).FullName,
            typeof(Fenvivia.Common.Storage.SlimEmailPasswordCredential).FullName,
            typeof(Fenvivia.Common.Storage.SlimFacebookTokenCredential).FullName,
            typeof(Fenvivia.Common.Storage.TeamTokenCredential).FullName,
            typeof(Fenvivia.Common.Storage.TeamTokenCredentialServer).FullName,
            typeof(CustomCryptoConfiguration).FullName,
            typeof(FilenameTreeEncryptionConfiguration).FullName,
            typeof(RsaKdfCryptoConfiguration).FullName,
            typeof(ScryptCryptoConfiguration).FullName,
            typeof(FileMetadata).FullName,
            typeof(FileVersionAlgorithmMac).FullName,
            typeof(FileVersionAlgorithmNone).FullName,
            typeof(FileVersionV1_0).FullName,
            typeof(FileVersionV1_1).FullName,
            typeof(FileVersionV1_2).FullName,
            typeof(FileVersionV2_2).FullName,
            typeof(FileVersionV2_3).FullName,
            typeof(PasswordUpgrade).FullName,
            typeof(ScryptUpgrade).FullName,
            typeof(FileVersionAlgorithmGcmMac).FullName,
            typeof(PasswordPair).FullName,
            typeof(PasswordRequest).FullName,
            typeof(PasswordNotRequired).FullName,
            typeof(ProcessorDefinition).FullName,
            typeof(GraphFiltering).FullName,
            typeof(GraphFilenameFiltering).FullName,
            typeof(GraphPathFiltering).FullName,
            typeof(FileHistoryStatus).FullName,
            typeof(Primitive<bool>).FullName,
            typeof(Primitive<int>).FullName,
            typeof(Primitive<long>).FullName,
            typeof(Primitive<string>).FullName,
            typeof(Primitive<ulong>).FullName,
            typeof(TfaCodeNotRequired).FullName,
            typeof(TfaCodeRequest).FullName,
            typeof(TfaCodeRequestEmail).FullName,
            typeof(TfaCodeRequestGoogleAuth).FullName,
            typeof(TfaCodeRequestSms).FullName,
            typeof(TfaCodeResponse).FullName,
            typeof(TfaCodeResponseEmail).FullName,
            typeof(TfaCodeResponseGoogleAuth).FullName,
            typeof(TfaCodeResponseSms).FullName,
            typeof(CloudPath).FullName,
            typeof(UserId).FullName,
            typeof(AndroidVersion).FullName,
            typeof(ApplePushNotificationTokenError).FullName,
            typeof(AppleVersion).FullName,
            typeof(CryptoFilenameTreeIv).FullName,
            typeof(DecryptedKeyHash).FullName,
            typeof(EmailAddress).FullName,
            typeof(EncryptedKeyHash).FullName,
            typeof(ExpiredRefreshToken).FullName,
            typeof(FacebookToken).FullName,
            typeof(FileVersionIv).FullName,
            typeof(FileVersionKey).FullName,
            typeof(FullName).FullName,
            typeof(GroupId).FullName,
            typeof(InternalError).FullName,
            typeof(OperationNotSupported).FullName,
            typeof(MakeBlackBoxEnvironment).FullName,
            typeof(OperatingSystem).FullName,
            typeof(ProviderName).FullName,
            typeof(ProviderType).FullName,
            typeof(ResetTokenInvalid).FullName,
            typeof(RootFolder).FullName,
            typeof(Salt).FullName,
            typeof(ServerUrl).FullName,
            typeof(SettingsPath).FullName,
            typeof(SettingsVersion).FullName,
            typeof(Rentevia.Shared.Storage.DirectoryExistsNotExistsTuple).FullName,
            typeof(DecryptedConfirmationToken).FullName,
            typeof(DecryptedRecoveryCode).FullName,
            typeof(EncryptedConfirmationToken).FullName,
            typeof(EncryptedRecoveryCode).FullName,
        };

        /// <summary>
        /// Each name maps to whatever ReflectionUtils.GetTypeByName returns for it, and BindToType
        /// passes a null entry on as a rejection. The attribute hides this field from debugger
        /// views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<string, Type> supportedTypesDictionary = SupportedTypes.ToDictionary(x => x, ReflectionUtils.GetTypeByName);

        public SettingsSerializationBinder()
        {
        }

        private Dictionary<string, Type> GetSupportedTypes()
        {
            return supportedTypesDictionary;
        }

        /// <summary>
        /// The assemblyName argument is ignored, and matching uses the default case-sensitive
        /// comparison of the exact full name. For generic entries such as Primitive&lt;int&gt;, the
        /// full name embeds the type argument's assembly-qualified name, so an incoming name must
        /// carry that same argument identity to match.
        /// </summary>
        [CanBeNull]
        public Type BindToType(string assemblyName, [NotNull] string typeName)
        {
            var type = GetSupportedTypes().Get(typeName);
            // A null result reports the name as not allowed; nothing here throws.
            if (type != null)
            {
                return type;
            }

            return null;
        }

        public void BindToName([NotNull] Type serializedType, [CanBeNull] out string assemblyName, [CanBeNull] out string typeName)
        {
            // With a null assembly name, Json.NET writes just the bare full name into the type
            // metadata, which is the form BindToType looks up.
            assemblyName = null;
            typeName = serializedType.FullName;
        }
    }
}
