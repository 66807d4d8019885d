/*
 * Declares an exception type that adds nothing to SecInternalException.
 */
using Rentevia.Core;

namespace Rentevia.Desktop
{
	public class RootPathException : SecInternalException
	{
	}
}
