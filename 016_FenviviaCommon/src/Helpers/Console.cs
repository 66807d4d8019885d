/*
 * Static entry point that writes lines through a replaceable AbstractConsole set by the write-only
 * Implementation property; until one is set, both WriteLine overloads do nothing.
 */
using System;
using Rentevia.Core.Annotations;
using System.Diagnostics;

namespace Fenvivia.Common.Helpers
{
    public abstract class AbstractConsole
    {
        public abstract void WriteLine(string line);
    }

    public static class Console
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static AbstractConsole _implementation;
        private static AbstractConsole ProtectedImplementation => _implementation;

        public static AbstractConsole Implementation { set { _implementation = value; } }

        public static void WriteLine(string line)
        {
            ProtectedImplementation?.WriteLine(line);
        }

        public static void WriteLine([CanBeNull] object toWrite)
        {
            // A null object is passed on as a null string, not skipped.
            ProtectedImplementation?.WriteLine(toWrite?.ToString());
        }
    }
}
