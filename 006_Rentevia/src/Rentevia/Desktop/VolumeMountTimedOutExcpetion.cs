/*
 * Mount failure caused by a timeout. It keeps the base title and replaces the reason and
 * suggestion with texts that name third-party software as a possible cause and advise disabling
 * it.
 */
using Fenvivia.Common;

namespace Rentevia.Desktop
{
    public class VolumeMountTimedOutExcpetion : VolumeMountFailedException
    {
        #region Methods

        /// <summary>
        /// Parameterless only; no inner exception is passed on.
        /// </summary>
        public VolumeMountTimedOutExcpetion() : base()
        {
            // nothing to do here
        }

        #endregion

        #region Properties

        public override string FailureReason
        {
            get
            {
                return Assets.Strings.SecStrings.MSG_MountingBcDriveTimedOutMaybeCausedBy3dPartySorftware;
            }
        }


        public override string RecoverySuggestion
        {
            get
            {
                return Assets.Strings.SecStrings.MSG_Disable3dPartySoftwareCouldSolveProblem;
            }
        }

        #endregion

    }
}
