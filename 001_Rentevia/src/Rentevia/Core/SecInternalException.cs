/*
 * Abstract Exception base with only a protected parameterless constructor and no members of its
 * own.
 */
using System;

namespace Rentevia.Core
{
	public abstract class SecInternalException : Exception
	{
		protected SecInternalException()
		{
		}

	}
}
