/*
 * An exception type with only a parameterless constructor, so it carries no message.
 */
using System;

namespace Fenvivia.Common.Http {
    public class InternalException : Exception {
        public InternalException() : base() {

        }
    }
}
