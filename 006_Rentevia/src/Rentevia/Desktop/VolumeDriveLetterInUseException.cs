/*
 * Signals a drive mount failure caused by the chosen drive letter already being in use, overriding
 * all three user-facing texts of the base mount failure so that the user is told to pick another
 * drive letter in settings.
 */
namespace Rentevia.Desktop
{
    public class VolumeDriveLetterInUseException : VolumeMountFailedException
    {
        #region Methods

        /// <summary>
        /// Only this parameterless constructor is declared, so no inner exception can be attached.
        /// </summary>
        public VolumeDriveLetterInUseException() : base()
        {
            // nothing to do here
        }

        #endregion

        #region Properties

        public override string Title {
            get
            {
                return Assets.Strings.SecStrings.LAB_DriveLetterInUse;
            }
        }


        public override string FailureReason
        {
            get
            {
                return Assets.Strings.SecStrings.MSG_BcMountDriveFailedDriveLetterInUse;
            }
        }


        public override string RecoverySuggestion
        {
            get
            {
                return Assets.Strings.SecStrings.MSG_PleaseSelectOtherDriveLetterInSettings;
            }
        }

        #endregion

    }
}
