/*
 * Raised when a built pipe chain's outer object does not accept the expected input type; the
 * message names the expected and actual types.
 */
using System;

namespace Fenvivia.Common.Analytics.Config
{
    public class PipeChainOutOfOrderException : Exception
    {
        public PipeChainOutOfOrderException(Type expectedType, Type actualType) : base(
            string.Format("Cannot chain this pipe; Expects a {0} but the following pipe returns a {2}",
                expectedType, Environment.NewLine, actualType)
        )
        {
        }
    }
}
