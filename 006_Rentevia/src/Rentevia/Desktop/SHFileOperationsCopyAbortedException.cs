/*
 * Exception deriving from SecInternalException that carries an integer error code given at
 * construction.
 */
using Rentevia.Core;

namespace Rentevia.Desktop
{
	public class SHFileOperationsCopyAbortedException : SecInternalException
	{
		public int ErrorCode;

		public SHFileOperationsCopyAbortedException(int errorCode)
		{
			ErrorCode = errorCode;
		}
	}
}
