using Rentevia.Core.IKeyServer;
using Rentevia.Core.IUserManagment;
using System.Collections.Generic;
using Rentevia.Core;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// CallbackFileSystemFactory
    /// </summary>
    public static class CallbackFileSystemFactory
    {
        /// <summary>
        /// Creates a new callback file system.
        /// </summary>
        /// <param name="volume"></param>
        /// <param name="encryptionService"></param>
        /// <param name="userService"></param>
        /// <param name="keyHolders"></param>
        /// <param name="current"></param>
        /// <param name="keyServer"></param>
        /// <returns></returns>
        public static ICallbackFileSystem Create(Volume volume, IEncryptionService encryptionService, IUserService userService, List<IKeyHolder> keyHolders, IUser current, AbstractKeyServer keyServer)
        {
            // Each call builds a new, separate instance, exposed only through ICallbackFileSystem.
            // No argument is checked here, so any handling of null values is left to the
            // SecCallbackFileSystem constructor.
            return new SecCallbackFileSystem(volume, encryptionService, userService, keyHolders, current, keyServer);
        }
    }
}
