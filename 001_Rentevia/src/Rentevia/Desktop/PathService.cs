/*
 * Declares three exceptions. The first two derive from SecInternalException, and the copy-aborted
 * one carries an integer error code.
 */
using System;
using Rentevia.Core;

namespace Rentevia.Desktop
{
    public class RootPathException : SecInternalException
    {
        public RootPathException()
        {
        }
    }

    public class SHFileOperationsCopyAbortedException : SecInternalException
    {
        public int ErrorCode;

        public SHFileOperationsCopyAbortedException(int errorCode)
        {
            ErrorCode = errorCode;
        }
    }

    public class SHFileOperationsFilesSkippedException : Exception
    {
    }
}
