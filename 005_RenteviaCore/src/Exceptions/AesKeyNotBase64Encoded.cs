/*
 * Exception whose Message is always the Error.AesKeyNotBase64Encoded resource text, because the
 * property is overridden and the constructor passes nothing to the base.
 */
using System;
using Rentevia.Resources;

namespace Rentevia.Core.Exceptions
{
    public class AesKeyNotBase64Encoded : Exception
    {
        public AesKeyNotBase64Encoded()
        {
        }

        public override string Message
        {
            get
            {
                return Error.AesKeyNotBase64Encoded;
            }
        }
    }
}
