/*
 * Analytics record for a failed mount that keeps only the exception's type as its reason.
 */
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Analytics.Base;
using System;

namespace Rentevia.UI.Analytics
{
    public class MountFailedActivity : ActivityData
    {
        #region Constructors

        /// <summary>
        /// Only the short type name is kept, e.g. "IOException", without message or namespace; a
        /// null exception throws here.
        /// </summary>
        public MountFailedActivity(Exception e) => Reason = e.GetType().Name;

        #endregion

        #region implemented abstract members of ActivityData

        public override string Name => "Mount_Fail";

        [Newtonsoft.Json.JsonProperty("reason")]
        public string Reason { get; set; }
        #endregion
    }
}
