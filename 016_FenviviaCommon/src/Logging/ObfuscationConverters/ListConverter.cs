using System;

using System.Collections;

using System.Linq;

using Rentevia.Core.Annotations;

using Newtonsoft.Json;



namespace Fenvivia.Common.Logging.ObfuscationConverters

{

	/// <summary>

	/// A converter for <see cref="IList" />.

	/// </summary>

	[UsedImplicitly]

	public class ListConverter : CollectionObfuscationConverter

	{

		/// <summary>

		/// Constructs the converter.

		/// </summary>

		public ListConverter()

		{

		}



		/// <inheritdoc />

		public override string ObfuscateToString(object toObfuscate, ObfuscationType obfuscationType)

		{

			var collection = (IList)toObfuscate;



			return JsonConvert.SerializeObject(ObfuscateObject(collection, obfuscationType), Log.SerializerSettings);

		}



		[CanBeNull]

		internal IList ObfuscateObject([CanBeNull] IList collection, ObfuscationType obfuscationType)

		{

			var objectToObfuscate = collection?.Cast<object>().Select(o =>

			{

				var converter = Obfuscation.DefaultConverters.FirstOrDefault(t => t.TypeToObfuscate().IsInstanceOfType(o));

				// When the first matching converter is a ListConverter, as for a nested list, or
				// when nothing matches, the element is hidden completely instead of being passed
				// to that converter.
				return converter != null && converter.GetType() != GetType() ? converter.ObfuscateToString(o, obfuscationType) : Obfuscation.HideStringCompletely(o);

			}).ToList();



			return objectToObfuscate;

		}



		/// <inheritdoc />

		protected override Type TypeToObfuscate()

		{

			return typeof(IList);

		}



		/// <inheritdoc />

		public override ObfuscationType DefaultObfuscationType()

		{

			return ObfuscationType.ShowLast3Characters;

		}

	}

}
