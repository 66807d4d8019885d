/*
 * Exception type with no members of its own, deriving directly from Exception.
 */
using System;

namespace Rentevia.Desktop
{
	public class SHFileOperationsFilesSkippedException : Exception
	{
	}
}
