/*
 * Stateless extension helpers for streams, byte arrays, case-insensitive string tests, sequences,
 * dictionaries, bit arrays, enums, tuples, anonymous objects and string truncation. The only
 * internal dependency is RemoveNullRecursive, which rebuilds through SafeToDictionary and calls
 * itself on nested dictionaries.
 */
using Fenvivia.Common.Collections;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Fenvivia.Common
{
    public static class Extensions
    {
        /// <summary>
        /// Appends the platform newline, encodes the text as UTF-8 and writes it at the stream's
        /// current position; nothing is flushed here.
        /// </summary>
        public static void WriteLine(this Stream stream, string message)
        {
            message += Environment.NewLine;
            var bytes = System.Text.Encoding.UTF8.GetBytes(message);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Writes two hex digits per byte, so {0x0A, 0xFF} becomes "0aff", or "0AFF" when upperCase
        /// is true; an empty array gives an empty string.
        /// </summary>
        public static string ToHex(this byte[] bytes, bool upperCase)
        {
            var result = new System.Text.StringBuilder(bytes.Length * 2);
            for (int i = 0; i < bytes.Length; i++)
            {
                result.Append(bytes[i].ToString(upperCase ? "X2" : "x2"));
            }
            return result.ToString();
        }

        /// <summary>
        /// Turns each char into a one-character string and compares them ordinally ignoring case,
        /// so 'a' and 'A' match.
        /// </summary>
        public static bool CaseInsensitiveEquals(this char self, char aChar)
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}", self).Equals(string.Format(CultureInfo.CurrentCulture, "{0}", aChar), StringComparison.OrdinalIgnoreCase);
        }

        public static bool CaseInsensitiveEquals(this string self, string aString)
        {
            return string.Equals(self, aString, StringComparison.OrdinalIgnoreCase);
        }

        public static bool CaseInsensitiveStartsWith(this string self, string aString)
        {
            return self.StartsWith(aString, StringComparison.OrdinalIgnoreCase);
        }

        public static bool CaseInsensitiveEndsWith(this string self, string aString)
        {
            return self.EndsWith(aString, StringComparison.OrdinalIgnoreCase);
        }

        public static bool CaseInsensitiveContains(this string self, string aString)
        {
            return self.IndexOf(aString, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static bool CaseInsensitiveContains(this IEnumerable<string> self, string aString)
        {
            return self.Contains(aString, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Pairs each item with its source index and, for every item, groups the items the
        /// predicate matches against it, using the item alone if none match. Each distinct group is
        /// stored once, transform is applied to grouped items, and source order is then restored.
        /// With "a","b","a", an equality predicate and s =&gt; s + "*", the result is
        /// "a*","b","a*", or "a","b","a*" when skipFirst keeps each group's first item. The
        /// predicate runs n squared times.
        /// </summary>
        public static IEnumerable<TSource> TransformedDuplicates<TSource>(this IEnumerable<TSource> source, Func<TSource, TSource, bool> predicate, Func<TSource, TSource> transform, bool skipFirst = false)
        {
            var list = source.Select((s, i) => new Tuple<TSource, int>(s, i)).ToList();
            var duplicates = new List<List<Tuple<TSource, int>>>();

            foreach (var item in list)
            {
                var items = list.Where(l => predicate(item.Item1, l.Item1)).ToList();
                if (!items.Any())
                    items.Add(item);

                // Tuples compare by value, so the same group reached from each of its members is
                // stored once.
                if (!duplicates.Any(d => d.SequenceEqual(items)))
                    duplicates.Add(items);
            }

            var result = new List<Tuple<TSource, int>>();

            foreach (var duplicate in duplicates)
            {
                if(skipFirst)
                {
                    result.Add(duplicate.First());
                    result.AddRange(duplicate.Skip(1).Select(i => new Tuple<TSource, int>(transform(i.Item1), i.Item2)));
                }
                else
                {
                    result.AddRange(duplicate.Count == 1
                    ? duplicate
                    : duplicate.Select(i => new Tuple<TSource, int>(transform(i.Item1), i.Item2)));
                }
            }

            // OrderBy is stable and sorts on the stored source index, putting transformed and
            // untouched items back where they came from.
            return result.OrderBy(r => r.Item2).Select(r => r.Item1);
        }

        /// <summary>
        /// Enumerable.Except has set semantics, so besides removing every copy of item it also
        /// drops repeats among the remaining elements.
        /// </summary>
        public static IEnumerable<TSource> Except<TSource>(this IEnumerable<TSource> source, TSource item)
        {
            return source.Except(new[] { item });
        }

        /// <summary>
        /// Lazily yields the first element for each key; later elements whose key the HashSet
        /// already holds are skipped.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>
            (this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var knownKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                if (knownKeys.Add(keySelector(element)))
                    yield return element;
            }
        }

        /// <summary>
        /// Copies into a new list and sorts it in place; without a comparison the default comparer
        /// for T is used, which throws when T has no ordering.
        /// </summary>
        public static IList<T> Sorted<T>(this IEnumerable<T> collection, Comparison<T> comparison = null)
        {
            var list = new List<T>();
            foreach (var item in collection)
            {
                list.Add(item);
            }
            if (comparison != null)
                list.Sort(comparison);
            else
                list.Sort();
            return list;
        }

        /// <summary>
        /// Uses the indexer, so keys already present are overwritten by otherDictionary's values
        /// instead of throwing.
        /// </summary>
        public static void AddDictionary<TKey, TValue>(this IDictionary<TKey, TValue> self, IDictionary<TKey, TValue> otherDictionary)
        {
            foreach (var item in otherDictionary)
            {
                self[item.Key] = item.Value;
            }
        }

        public static void AddRange<TValue>(this ConcurrentBag<TValue> source, params TValue[] items)
        {
            foreach (var t in items)
            {
                source.Add(t);
            }
        }

        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source, IEqualityComparer<T> comparer = null)
        {
            return new HashSet<T>(source, comparer);
        }

        /// <summary>
        /// Copies the non-null entries into a new dictionary with the default key comparer and
        /// descends only into values that are IDictionary&lt;object, object&gt;, replacing each
        /// with its own cleaned copy.
        /// </summary>
        public static IDictionary<TKey, TValue> RemoveNullRecursive<TKey, TValue>(this IDictionary<TKey, TValue> self) where TValue : class
        {
            var result = self.Where(s => s.Value != null).SafeToDictionary(s => s.Key, s => s.Value);
            // ToList takes a snapshot so the loop does not enumerate result while assigning into
            // it.
            foreach (var item in result.Where(s => s.Value is IDictionary<object, object>).ToList())
            {
                if (item.Value is IDictionary<object, object> dictionary)
                {
                    result[item.Key] = (TValue)(object)dictionary.RemoveNullRecursive();
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike ToDictionary, a null source yields an empty dictionary and a repeated key keeps
        /// the last element instead of throwing.
        /// </summary>
        public static Dictionary<TKey, TElement> SafeToDictionary<TSource, TKey, TElement>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector, IEqualityComparer<TKey> comparer = null)
        {
            var dictionary = new Dictionary<TKey, TElement>(comparer);
            if (source == null)
                return dictionary;
            foreach (TSource source1 in source)
                dictionary[keySelector(source1)] = elementSelector(source1);
            return dictionary;
        }

        /// <summary>
        /// Returns null when the key is absent, since TValue is a reference type.
        /// </summary>
        public static TValue Get<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key) where TValue : class
        {
            self.TryGetValue(key, out var value);
            return value;
        }

        /// <summary>
        /// Both tests use the same string and may overlap, so "'" counts as surrounded with "'";
        /// the default comparison is culture-sensitive.
        /// </summary>
        public static bool SurroundedWith(this string str, string surroundedWithStr, StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            return str.StartsWith(surroundedWithStr, stringComparison) && str.EndsWith(surroundedWithStr, stringComparison);
        }

        /// <summary>
        /// Records each run of bits equal to value as its start index and length; for bits
        /// 0,1,1,0,1 and value true the runs are (1,2) and (4,1), the last closed after the loop
        /// against the array length.
        /// </summary>
        public static List<Range> GetRanges(this BitArray self, bool value)
        {
            var ranges = new List<Range>();
            int? start = null;
            for (int i = 0; i < self.Length; i++)
            {
                if (self[i] == value)
                {
                    if (start == null)
                        start = i;
                }
                else if (start != null)
                {
                    ranges.Add(new Range((uint)(start.Value), (uint)(i - start.Value)));
                    start = null;
                }
            }
            if (start != null)
            {
                ranges.Add(new Range((uint)(start.Value), (uint)(self.Length - start.Value)));
            }
            return ranges;
        }

        /// <summary>
        /// Returns every defined member for which HasFlag is true, including combined members and
        /// any zero-valued member, which HasFlag always accepts.
        /// </summary>
        public static IEnumerable<Enum> GetFlags(this Enum e)
        {
            return Enum.GetValues(e.GetType()).Cast<Enum>().Where(e.HasFlag);
        }

        /// <summary>
        /// Lazily yields all elements but the last; an empty or one-element list yields nothing.
        /// </summary>
        public static IEnumerable<T> SkipLast<T>(this IList<T> enumerable)
        {
            for (int i = 0, e = enumerable.Count - 1; i < e; ++i)
            {
                yield return enumerable[i];
            }
        }

        /// <summary>
        /// Reads items through ITuple, which both System.Tuple and ValueTuple implement; null or
        /// any other object gives an empty array.
        /// </summary>
        public static object[] GetTupleValues(this object obj)
        {
            if (!(obj is ITuple tuple))
            {
                return Array.Empty<object>();
            }

            var tupleValues = new List<object>();
            for (int i = 0; i < tuple.Length; i++)
            {
                tupleValues.Add(tuple[i]);
            }
            return tupleValues.ToArray();
        }

        /// <summary>
        /// Treats an object as anonymous only when its type carries CompilerGeneratedAttribute and
        /// its full name contains "AnonymousType", then returns its property values; anything else
        /// gives an empty array.
        /// </summary>
        public static object[] GetAllAnonymousTypeProperties(this object obj)
        {
            if (obj == null)
                return Array.Empty<object>();

            var type = obj.GetType();

            if (type == null)
                return Array.Empty<object>();

            bool hasCompilerGeneratedAttribute = type.GetCustomAttributes(typeof(CompilerGeneratedAttribute), false).Length > 0;
            bool isAnonymousTypeName = type.FullName.Contains("AnonymousType");

            return (hasCompilerGeneratedAttribute && isAnonymousTypeName)
                ? type.GetProperties().Select(p => p.GetValue(obj, null)).ToArray()
                    ?? Array.Empty<object>()
                : Array.Empty<object>();
        }

        /// <summary>
        /// Strings no longer than maxLength come back unchanged; otherwise the result is exactly
        /// maxLength characters, with maxLength 0 or less giving an empty string and 1 giving just
        /// the ellipsis.
        /// </summary>
        public static string Truncate(this string str, int maxLength, TruncationStyle style = TruncationStyle.Crop)
        {
            if (str.Length <= maxLength)
                return str;
            var truncationToken = '…';
            if (maxLength <= 0)
                return string.Empty;
            if (maxLength == 1)
                return truncationToken.ToString();

            switch (style)
            {
                case TruncationStyle.Crop:
                    return str.Substring(0, Math.Min(str.Length, maxLength));
                // For "abcdefgh" and maxLength 5, EllipsisEnd gives "abcd…" and EllipsisBegin
                // keeps the last four characters, giving "…efgh".
                case TruncationStyle.EllipsisEnd:
                    return (str.Substring(0, Math.Min(str.Length, maxLength - 1)) + truncationToken);
                case TruncationStyle.EllipsisBegin:
                    return (truncationToken + str.Substring(Math.Max(0, str.Length - maxLength + 1), Math.Min(str.Length, maxLength - 1)));
                // Keeps maxLength / 2 leading characters and fills the rest from the end:
                // maxLength 5 on "abcdefgh" gives d 2, modOffset 1 and "ab…gh", while maxLength 6
                // gives "abc…gh".
                case TruncationStyle.EllipsisMiddle:
                    int d = maxLength / 2;
                    var modOffset = 0;
                    if (maxLength % 2 != 0)
                        modOffset = 1;
                    var begin = str.Substring(0, d);
                    var end = str.Substring(str.Length - (modOffset + d) + 1);
                    return (begin + truncationToken + end);
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
