/*
 * Exception with only a parameterless constructor, so it carries the default message and no inner
 * exception.
 */
using System;

namespace Rentevia.Common.IO
{
	public class FileOperationAbortException : Exception
	{
		public FileOperationAbortException()
		{
		}
	}
}
