/*
 * Builds a query string by percent-escaping each key and value and joining the pairs with "&", so
 * {a: "x y"} gives "a=x%20y".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvivia.Common.Http
{
	public static class HttpExtensions
	{

		public static string ToQueryString(this Dictionary<string, string> parameterDictionary)
		{
			return string.Join("&", parameterDictionary.Select(p => $"{Uri.EscapeDataString(p.Key)}={Uri.EscapeDataString(p.Value)}").ToArray());
		}
		
	}
}
