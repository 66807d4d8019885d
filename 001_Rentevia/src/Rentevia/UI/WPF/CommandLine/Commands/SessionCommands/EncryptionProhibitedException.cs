using Rentevia.Core;
using Rentevia.Core.Annotations;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
	/// <summary>
	/// Thrown when encrypting a file or folder is not permitted.
	/// This might be possible if the file was located in an SSD folder or if a custom drive mapping (mounting path) was configured
	/// reaching to an SSD store 
	/// </summary>
	internal class EncryptionProhibitedException : SecDetailedException
	{
		/// <summary>
		/// DO NOT SHOW THIS PATH IN THE UI.
		/// It's only used to provide debugging information and send it to the support or to improve the diagnostics.
		/// </summary>
		public string AbsoluteVirtualPath { get; }

		/// <summary>
		/// The title is always the fixed encryption-not-possible label; only reason and suggestion
		/// vary.
		/// </summary>
		public EncryptionProhibitedException(string absoluteVirtualPath, string failureReason, [CanBeNull] string recoverySuggestion = null) 
			: base(Assets.Strings.SecStrings.LAB_EncryptionNotPossible, failureReason, recoverySuggestion, null)
		{
			// Kept for diagnostics only and must not be shown in the UI.
			AbsoluteVirtualPath = absoluteVirtualPath;
		}
	}
}
