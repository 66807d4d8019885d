/*
 * Reports whether something is active, exposes its state, and resets it.
 */
using System.Runtime.CompilerServices;

interface IDriveStatus
{
	bool IsActive();
	object GetState();
	void Reset();
}
