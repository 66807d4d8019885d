/*
 * Static facade that forwards every registry-related member, including the nested Network and
 * PersistentLogging groups, to one process-wide IRegistryUtils instance. That instance is injected
 * through the write-only Implementation setter and must be set before any other member is used.
 * Nothing here caches results or adds logic, so the handling of null or bad arguments is whatever
 * the implementation does.
 */
using System;
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.IO
{
    public static class RegistryUtils
    {
        /// <summary>
        /// Stays null until Implementation is assigned, so any forwarding member called before then
        /// throws NullReferenceException.
        /// </summary>
        private static IRegistryUtils _implementation;

        private static IRegistryUtils GetImplementation()
        {
            return _implementation;
        }

        /// <summary>
        /// This property has no getter, and a later assignment replaces the earlier one for all
        /// callers, including the nested classes, which read this same field.
        /// </summary>
        public static IRegistryUtils Implementation { set { _implementation = value; } }

        public static void SetDefaultDriveIcon(string driveletter, string path)
        {
            GetImplementation().SetDefaultDriveIcon(driveletter, path);
        }

        public static void UnsetDefaultDriveIcon(string path)
        {
            GetImplementation().UnsetDefaultDriveIcon(path);
        }

        public static void CreateOrUpdateOfficeIntergration(string path)
        {
            GetImplementation().CreateOrUpdateOfficeIntergration(path);
        }

        public static void ToggleEventLogLogging(bool enable)
        {
            GetImplementation().ToggleEventLogLogging(enable);
        }

        public static void ShowNavigationPaneIcon(string drivePath)
        {
            GetImplementation().ShowNavigationPaneIcon(drivePath);
        }

        public static void HideNavigationPaneIcon()
        {
            GetImplementation().HideNavigationPaneIcon();
        }

        public static string ProgramFilesPath
        {
            get { return GetImplementation().ProgramFilesPath; }
        }

        [CanBeNull]
        public static string CurrentUserCustomSettingsPath
        {
            get 
            {
                var customSettingsPath = GetImplementation().CurrentUserCustomSettingsPath;
                return customSettingsPath;
            }
            // The setter also forwards, so the stored value and any persistence belong to the
            // implementation.
            set { GetImplementation().CurrentUserCustomSettingsPath = value; }
        }

        [CanBeNull]
        public static string AllUsersCustomSettingsPath
        {
            get { return GetImplementation().AllUsersCustomSettingsPath; }
        }

        public static bool LongPathSupport
        {
            get { return GetImplementation().LongPathSupport; }
        }

        public static class Network
        {
            public static string[] MappedDrivePaths
            {
                get { return GetImplementation().MappedDrivePaths; }
            }

            /// <summary>
            /// A null path is passed through unchanged, and the implementation decides what comes
            /// back for it.
            /// </summary>
            public static MappedDriveInfo GetMappedDriveInfo([CanBeNull] String mappedDrivePath)
            {
                return GetImplementation().GetMappedDriveInfo(mappedDrivePath);
            }

            /// <summary>
            /// Plain data carrier with public fields: RemotePath is annotated as never null, while
            /// UserName may be null.
            /// </summary>
            public class MappedDriveInfo
            {
                [NotNull]
                public String RemotePath;
                [CanBeNull]
                public String UserName;
                public Char DriveLetter;
            }
        }

        public static class PersistentLogging
        {
            public static String[] Arguments
            {
                get { return GetImplementation().Arguments; }
            }

            public static void Enable(String[] arguments)
            {
                GetImplementation().Enable(arguments);
            }

            public static void Disable()
            {
                GetImplementation().Disable();
            }
        }
    }
}
