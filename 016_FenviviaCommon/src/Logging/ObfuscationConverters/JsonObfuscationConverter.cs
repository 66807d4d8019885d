using System;

using System.Linq;

using Rentevia.Core.Annotations;

using Newtonsoft.Json;

using Newtonsoft.Json.Linq;



namespace Fenvivia.Common.Logging.ObfuscationConverters

{

	/// <summary>

	/// A class providing obfuscation functionality for <see cref="JToken"/> objects.

	/// </summary>

	[UsedImplicitly]

	public class JsonObfuscationConverter : BaseObfuscationConverter

	{

		/// <summary>

		/// Constructs the converter.

		/// </summary>

		public JsonObfuscationConverter()

		{

		}



		/// <inheritdoc />

		public override string ObfuscateToString(object toObfuscate, ObfuscationType obfuscationType)

		{

			// The token is first turned into plain dictionaries, lists and values so the matching
			// default converter can handle each shape.
			var localToObfuscate = ObtainObfuscateValue((JToken)toObfuscate);



			// The first matching converter wins, so the order of DefaultConverters decides which
			// one handles a value.
			var converter = Obfuscation.DefaultConverters.FirstOrDefault(t => t.TypeToObfuscate().IsInstanceOfType(localToObfuscate));



			// A value that no converter matches, null included, is hidden completely.
			return converter?.ObfuscateToString(localToObfuscate, obfuscationType) ?? Obfuscation.HideStringCompletely(localToObfuscate);

		}



		/// <inheritdoc />

		protected override Type TypeToObfuscate()

		{

			return typeof(JToken);

		}



		/// <inheritdoc />

		public override ObfuscationType DefaultObfuscationType()

		{

			return ObfuscationType.ShowLast3Characters | ObfuscationType.KeywordBased;

		}



		/// <summary>

		/// Attempts to parse the given string.

		/// </summary>

		/// <param name="jsonString">

		/// The string to parse.

		/// </param>

		/// <param name="token">

		/// The JSON token.

		/// </param>

		/// <returns>

		/// True if the parsing succeeds, in which case <paramref name="token" /> is non null.

		/// </returns>

		public static bool TryParse([CanBeNull] string jsonString, out JToken token)

		{

			token = null;



			jsonString = jsonString?.Trim();



			// Only text wrapped in braces or brackets is tried, so plain words and numbers never
			// reach the parser and are masked as strings instead.
			if (string.IsNullOrWhiteSpace(jsonString) || (!jsonString.StartsWith("{") || !jsonString.EndsWith("}")) && (!jsonString.StartsWith("[") || !jsonString.EndsWith("]")))

			{

				return false;

			}



			// Any parse failure is swallowed and reported as false, so malformed JSON falls back
			// to string masking.
			try

			{

				token = JToken.Parse(jsonString);

				return true;

			}

			catch

			{

				// ignored

			}



			return false;

		}



		private static object ObtainObfuscateValue(JToken value)

		{

			// ReSharper disable once SwitchStatementMissingSomeCases

			switch (value.Type)

			{

				case JTokenType.Object:

					// Nested objects and arrays are converted recursively, so masking reaches
					// every leaf value.
					return value.Children<JProperty>().SafeToDictionary(p => p.Name, p => ObtainObfuscateValue(p.Value));



				case JTokenType.Array:

					return value.Select(ObtainObfuscateValue).ToList();



				default:

#pragma warning disable 612

					// Every other token type is a JValue, whose raw value may be null, a string or
					// a number.
					return ((JValue)value).Value;

#pragma warning restore 612

			}

		}

	}

}
