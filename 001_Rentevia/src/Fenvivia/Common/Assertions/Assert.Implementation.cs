using System;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Assertions
{
    public static partial class Assert
    {
        /// <summary>
        /// The checks the asserts go to; set at program start.
        /// </summary>
        public static IAssertion Implementation
        {
            get => mAssertion;
            set => mAssertion = value;
        }

        /// <summary>
        /// Every failed check ends here and is written to the log; the program goes on.
        /// </summary>
        internal static void OnFailureDetected(string message, string detailedMessage, Exception e, string tag)
        {
            var text = $"Assert.{tag} failed: {message ?? string.Empty} {detailedMessage ?? string.Empty}".TrimEnd();
            if (e == null)
            {
                Log.Core.Error(text);
            }
            else
            {
                Log.Core.Error(text + "\n    " + Log.ExceptionToString(e));
            }
        }
    }
}
