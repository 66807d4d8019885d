/*
 * Describes a mount failure whose recovery is to uncheck one of the options in settings; it
 * replaces the failure reason and the recovery suggestion but inherits the generic mount-failure
 * title from VolumeMountFailedException.
 */
using Fenvivia.Common;

namespace Rentevia.Desktop
{
    public class VolumeMountAsPnpFailedException : VolumeMountFailedException
    {
        #region Methods

        /// <summary>
        /// No inner-exception constructor is declared here, so the underlying cause cannot be
        /// chained.
        /// </summary>
        public VolumeMountAsPnpFailedException() : base()
        {
            // nothing to do here
        }

        #endregion

        #region Properties

        public override string FailureReason
        {
            get
            {
                return Assets.Strings.SecStrings.MSG_BcDriveCouldNotBeMountedAllUsersMountManage;
            }
        }


        public override string RecoverySuggestion
        {
            get
            {
                return Assets.Strings.SecStrings.MSG_PleaseOpenSettingsUncheckOneOfOptions;
            }
        }

        #endregion

    }
}
