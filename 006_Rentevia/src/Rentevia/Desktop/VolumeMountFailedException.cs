/*
 * Base exception for failed drive mounts, supplying the title, failure reason and recovery
 * suggestion from the SecStrings resources. The more specific mount exceptions derive from it and
 * override some of these texts, falling back to the generic ones here for any text they leave
 * alone.
 */
using System;
using Rentevia.Core;
using Fenvivia.Common;

namespace Rentevia.Desktop
{
    public class VolumeMountFailedException : SecDetailedException
    {
        #region Methods

        public VolumeMountFailedException() : base()
        {
            // nothing to do here
        }

        /// <summary>
        /// Passes the underlying error to the base class, while the user-facing texts stay the
        /// generic ones below whatever the cause was.
        /// </summary>
        public VolumeMountFailedException(Exception innerException) : base(innerException)
        {
        }

        #endregion

        #region Properties

        public override string Title {
            get
            {
                return Assets.Strings.SecStrings.MSG_FailedToMountDrive;
            }
        }


        public override string FailureReason
        {
            get
            {
                return Assets.Strings.SecStrings.MSG_BcDriveCouldNotBeMounted;
            }
        }


        public override string RecoverySuggestion
        {
            get
            {
                // Used as the default remedy by every subclass that does not override
                // RecoverySuggestion.
                return Assets.Strings.SecStrings.MSG_PleaseReinstallProblemWithIncompletInstallation;
            }
        }

        #endregion

    }
}
