/*
 * Handles each settings group (application, key server, root folder, volume and tutorial) through
 * parallel Create, Stored and Load methods, plus a DeleteAll operation.
 */
using System;
using Rentevia.Core.ISessions.ISettings;
using Rentevia.Common.Types;

namespace Rentevia.Core.ISessions.ISettings
{
    public interface ISettingsService
    {
        // Common Settings
        IApplicationSettings CreateApplicationSettings();

        bool ApplicationSettingsStored();

        IApplicationSettings LoadApplicationSettings();

        // Key Server
        IKeyServerSettings Create();

        /// <summary>
        /// Key server settings alone have a second, transient creation method.
        /// </summary>
        IKeyServerSettings CreateKeyServerSettingsTransient();

        /// <summary>
        /// Returns key server settings for a local key server path wrapped in a ValidationResult,
        /// so the caller can check the outcome before using the value.
        /// </summary>
        ValidationResult<IKeyServerSettings> GetKeyServerSettings(String localKeyServerPath);

        Boolean KeyServerSettingsStored();

        IKeyServerSettings LoadKeyServerSettings();

        // RootFolders
        IRootFolderSettings CreateRootFolderSettings();

        bool RootFolderSettingsStored();

        IRootFolderSettings LoadRootFolderSettings();

        // Volume
        IVolumeSettings CreateVolumeSettings();

        bool VolumeSettingsStored();

        IVolumeSettings LoadVolumeSettings();

        // Tutorial
        ITutorialSettings CreateTutorialSettings();

        bool TutorialSettingsStored();

        ITutorialSettings LoadTutorialSettings();

        void DeleteAll();
    }
}
