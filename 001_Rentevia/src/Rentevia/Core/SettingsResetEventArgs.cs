using System;

namespace Rentevia.Core
{
	/// <summary>
	/// Tells subscribers which kind of reset happened.
	/// </summary>
	public class SettingsResetEventArgs : EventArgs
	{
		/// <summary>
		/// A readonly instance of the reset type
		/// </summary>
		public readonly ResetType Type;

		public SettingsResetEventArgs(ResetType type)
		{
			Type = type;
		}
	}
}
