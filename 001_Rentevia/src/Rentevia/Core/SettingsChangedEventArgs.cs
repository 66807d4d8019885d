using System;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Core
{
	/// <summary>
	/// Carries the settings object that changed to event subscribers.
	/// </summary>
	public class SettingsChangedEventArgs : EventArgs
	{
		/// <summary>
		/// A readonly instance of the changed settings
		/// </summary>
		public readonly ISettings ChangedSettings;

		public SettingsChangedEventArgs(ISettings settings)
		{
			ChangedSettings = settings;
		}
	}
}
