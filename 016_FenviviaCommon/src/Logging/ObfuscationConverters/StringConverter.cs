using System;

using System.Linq;

using Rentevia.Core.Annotations;

using Newtonsoft.Json;



namespace Fenvivia.Common.Logging.ObfuscationConverters

{

	/// <summary>

	/// A converter for <see cref="String" />.

	/// </summary>

	[UsedImplicitly]

	public class StringConverter : BaseObfuscationConverter

	{

		/// <summary>

		/// Constructs the converter.

		/// </summary>

		public StringConverter()

		{

		}



		/// <inheritdoc />

		public override string ObfuscateToString([CanBeNull] object toObfuscate, ObfuscationType obfuscationType)

		{

			var localToObfuscate = (string)toObfuscate;



			if (localToObfuscate == null)

			{

				return Obfuscation.HideStringCompletely((string)null);

			}



			// Values that already start with the secret marker are returned as they are and are
			// not masked again.
			if (localToObfuscate.StartsWith(Obfuscation.Secret))

			{

				return localToObfuscate;

			}



			// Only absolute URIs pass both checks, so relative paths fall through to the JSON and
			// flag checks.
			if (Uri.IsWellFormedUriString(localToObfuscate, UriKind.Absolute) && Uri.TryCreate(localToObfuscate, UriKind.Absolute, out var uriToObfuscate))

			{

				var uriConverter = new UriConverter();

				return uriConverter.ObfuscateToString(uriToObfuscate, uriConverter.DefaultObfuscationType());

			}



			var jsonConverter = new JsonObfuscationConverter();

			// TryParse accepts only trimmed text wrapped in {} or [], so bare JSON values such as
			// "42" fall through to the flag checks.
			if (JsonObfuscationConverter.TryParse(localToObfuscate, out var token))

			{

				return jsonConverter.ObfuscateToString(token, jsonConverter.DefaultObfuscationType());

			}



			var notObfuscatedString = Obfuscation.HideStringCompletely(localToObfuscate);



			// Strict is checked first, so Strict | KeywordBased still hides the string completely.
			if ((obfuscationType & ObfuscationType.Strict) == ObfuscationType.Strict)

			{

				return notObfuscatedString;

			}



			// The text is left visible only if it contains none of the configured keywords; with an
			// empty keyword list every string passes.
			if ((obfuscationType & ObfuscationType.KeywordBased) == ObfuscationType.KeywordBased && Obfuscation.ObfuscationWhitelistConfig.All(keyword => !localToObfuscate.Contains(keyword)))

			{

				return localToObfuscate;

			}



			// This is reached with KeywordBased | ShowLast3Characters when the string contains a
			// listed keyword.
			if ((obfuscationType & ObfuscationType.ShowLast3Characters) == ObfuscationType.ShowLast3Characters)

			{

				return Obfuscation.OnlyShowLast3Characters(localToObfuscate);

			}



			// With none of the three flags set, the string is hidden completely.
			return notObfuscatedString;

		}



		/// <inheritdoc />

		protected override Type TypeToObfuscate()

		{

			return typeof(string);

		}



		/// <inheritdoc />

		public override ObfuscationType DefaultObfuscationType()

		{

			// Because the default is Strict, plain strings are hidden completely unless they are
			// secret-prefixed, URI or JSON text.
			return ObfuscationType.Strict;

		}

	}

}
