namespace Rentevia.Core.UserManagement.Domain
{
	using System;

	using Rentevia.Core.Annotations;
	using Rentevia.Core.KeyServer.Json;

	using Fenvivia.Common.Logging;

	/// <summary>
	/// Represents a policy from server.
	/// </summary>
	public class Policy
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private PolicyKey _key;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _value;

		/// <summary>
		/// Initial constructor.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		public Policy(PolicyKey key, string value)
		{
			this.Key = key;
			this.Value = value;
		}

		/// <summary>
		/// Gets the key.
		/// </summary>
		/// <value>The key.</value>
		public PolicyKey Key
		{
			get
			{
				return this._key;
			}

			private set
			{
				this._key = value;
			}
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>The value.</value>
		public string Value
		{
			get
			{
				return this._value;
			}

			private set
			{
				this._value = value;
			}
		}

		/// <summary>
		/// Creates a policy from KeyServer policy.
		/// </summary>
		/// <param name="ksPolicy">The key server policy.</param>
		/// <returns>A policy instance or null, if the policy is not predefined.</returns>
		[CanBeNull]
		public static Policy Create(KeyServerPolicy ksPolicy)
		{
			// Keys not listed in PolicyKey give null, so callers must expect unknown server
			// policies to be dropped.
			var key = PolicyKey.FromString(ksPolicy.Key);

			if (key == null)
			{
				Log.Core.Warn("Parsing policy: is not defined in DomainPolicy: {0}", ksPolicy.Key);
				return null;
			}

			// The value stays the raw server string; parsing it, for example as a number or a
			// boolean, is left to the caller.
			return new Policy(key, ksPolicy.Value);
		}

		/// <summary>
		/// Converts to string.
		/// </summary>
		/// <returns>own formatted named as string.</returns>
		public override string ToString()
		{
			return String.Format("{{PolicyKey {0} {1}}}", this.Key, this.Value);
		}
	}
}
