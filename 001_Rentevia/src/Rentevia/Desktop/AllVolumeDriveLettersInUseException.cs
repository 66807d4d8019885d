/*
 * Volume mount failure for the case where no drive letter is free; its reason joins the
 * mount-failure message, an externalized string and the all-letters-in-use message.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Desktop
{
    public class AllVolumeDriveLettersInUseException : VolumeMountFailedException
    {
        public AllVolumeDriveLettersInUseException()
        {
        }

        public override string FailureReason
        {
            get
            {
                return SecStrings.MSG_BcDriveCouldNotBeMounted + df.aof(1695649796) + SecStrings.MSG_AllDriveLettersInUseReserved;
            }
        }

        public override string RecoverySuggestion
        {
            get
            {
                return SecStrings.MSG_RemoveDriveLetterAssignmentTryAgain;
            }
        }
    }
}
