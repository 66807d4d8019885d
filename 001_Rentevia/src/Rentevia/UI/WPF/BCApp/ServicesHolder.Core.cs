using Rentevia.Core;
using Rentevia.Core.Authentication;
using Rentevia.Core.KeyServer;
using Rentevia.Core.UserManagement;

namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    /// The core's services: lifecycle, encryption, user management, app lock, authentication and the
    /// core itself.
    /// </summary>
    public static partial class ServicesHolder
    {
        public static LifecycleService LifecycleService { get; private set; }

        public static IEncryptionService EncryptionService { get; private set; }

        public static IUserManagementService UserManagementService { get; private set; }

        public static ProtectionService ProtectionService { get; private set; }

        public static AuthenticationService AuthenticationService { get; private set; }

        /// <summary>
        /// The core's callbacks, published as streams for the services that follow the user.
        /// </summary>
        public static IRenteviaCoreDelegateRouter CoreDelegate { get; private set; }

        public static RenteviaCore Core { get; private set; }

#pragma warning disable CS0618 // the constructors that only ServicesHolder may call
        static partial void InitializeCore()
        {
            // Each service reads the ones before it from here while it is constructed.
            LifecycleService = new LifecycleService();
            EncryptionService = new Rentevia.Encryption.EncryptionService();
            UserManagementService = new UserManagementService();
            ProtectionService = new ProtectionService();
            AuthenticationService = new AuthenticationService();
            CoreDelegate = new RenteviaCoreDelegate();
            Core = new RenteviaCore(AuthenticationService, LifecycleService, new KeyServerService(), DefaultRenteviaSettings.Instance, CoreDelegate);

            // The lifecycle follows the core's state; connecting the core's state starts it: it
            // loads the stored session or asks for credentials.
            Core.State.Subscribe(LifecycleService);
            LifecycleService.CoreState.Connect();
            Core.State.Connect();
        }
#pragma warning restore CS0618
    }
}
