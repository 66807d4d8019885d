/*
 * Base for the callback info types; it stores a user context pointer, set by the constructor and
 * changeable afterwards.
 */
using System;

namespace Rentevia.FileSystem
{
    public abstract class CBInfo
    {
        protected CBInfo(IntPtr context)
        {
            UserContext = context;
        }

        private IntPtr _userContext;
        public IntPtr UserContext
        {
            get => _userContext;
            set => _userContext = value;
        }
    }
}
