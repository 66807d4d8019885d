/*
 * Base for the folder preference exceptions, which each pass it a message already formatted from a
 * resource string.
 */
using System;

namespace Rentevia.Core.Exceptions
{
    public class PreferencesException : Exception
    {
        public PreferencesException(string message)
            : base(message)
        {

        }
    }
}
