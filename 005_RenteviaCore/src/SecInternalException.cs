/*
 * Abstract base for internal exceptions; it adds nothing beyond Exception's parameterless
 * constructor.
 */
namespace Rentevia.Core
{
    using System;

    public abstract class SecInternalException : Exception
    {
        protected SecInternalException()
            : base()
        {
        }
    }
}
