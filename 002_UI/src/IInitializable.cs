/*
 * Contract for a type with one parameterless Initialize step.
 */
using System.Runtime.CompilerServices;

interface IInitializable
{
	void Initialize();
}
