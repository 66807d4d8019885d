using System.Linq;

using System.Text;

using Rentevia.Core.Annotations;

using Newtonsoft.Json;

using Fenvivia.Common.Http;



namespace Fenvivia.Common.Logging.ObfuscationConverters

{

	/// <summary>

	/// A converter for HTTP responses allowing to obfuscate HTTP responses.

	/// </summary>

	[UsedImplicitly]

	public class HttpResponseConverter : BaseObfuscationConverter

	{

		/// <summary>

		/// Constructs the converter.

		/// </summary>

		public HttpResponseConverter()

		{

		}



		/// <inheritdoc />

		public override string ObfuscateToString(object toObfuscate, ObfuscationType obfuscationType)

		{

			var response = (HttpResponse)toObfuscate;



			var stringBuilder = new StringBuilder();

			var dictionaryConverter = new DictionaryConverter();

			var httpContentConverter = new HttpContentConverter();



			// The status code is written as a number, so NotFound gives "< [404]", and the masked
			// headers follow on the same line.
			stringBuilder.Append($"< [{(int)response.StatusCode}]");

			stringBuilder.AppendLine(dictionaryConverter.ObfuscateToString(response.Headers, obfuscationType));



			if (response.Content != null)

			{

				stringBuilder.AppendLine("Content:");

				// Append rather than AppendLine, so a response with content ends without a
				// trailing newline.
				stringBuilder.Append(httpContentConverter.ObfuscateToString(response.Content, obfuscationType));

			}



			return stringBuilder.ToString();

		}



		/// <inheritdoc />

		protected override System.Type TypeToObfuscate()

		{

			return typeof(HttpResponse);

		}



		/// <inheritdoc />

		public override ObfuscationType DefaultObfuscationType()

		{

			return ObfuscationType.ShowLast3Characters | ObfuscationType.KeywordBased;

		}

	}

}
