/*
 * Mount failure for which a restart is the suggested remedy. It keeps the base title and overrides
 * only the reason and suggestion texts, which point the user to restarting the computer or
 * contacting support.
 */
using Fenvivia.Common;

namespace Rentevia.Desktop
{
    public class VolumeMountFailedRestartSuggestedException : VolumeMountFailedException
    {
        #region Methods

        /// <summary>
        /// Only a parameterless constructor exists, so no cause is chained.
        /// </summary>
        public VolumeMountFailedRestartSuggestedException() : base()
        {
            // nothing to do here
        }

        #endregion

        #region Properties

        public override string FailureReason
        {
            get
            {
                return Assets.Strings.SecStrings.MSG_BCCannotMountDriverMightRequireRestart;
            }
        }


        public override string RecoverySuggestion
        {
            get
            {
                return Assets.Strings.SecStrings.MSG_RestartComputerOrContactSupport;
            }
        }

        #endregion

    }
}
