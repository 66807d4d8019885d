/*
 * Collects independent static extension helpers for streams, bytes, characters, strings,
 * sequences, dictionaries, bit arrays, enums and text truncation. The only link between members is
 * that RemoveNullRecursive builds its copies through SafeToDictionary and calls itself for nested
 * dictionaries. The CaseInsensitive helpers all use ordinal, case-insensitive rules, while
 * SurroundedWith defaults to the current culture. DistinctBy and SkipLast are iterators, so their
 * work runs only as the caller enumerates.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using Fenvivia.Common.IO;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Collections;

namespace Fenvivia.Common
{
    public static class Extensions
    {
        public static void WriteLine(
            this Stream stream,
            string message)
        {
            // The newline is a single \n on every platform, and Encoding.GetBytes writes no
            // byte-order mark.
            message += "\n";

            var bytes = Encoding.UTF8.GetBytes(message);
            stream.Write(bytes, 0, bytes.Length);
        }

        // https://stackoverflow.com/a/1505299
        public static string ToHex(
            this byte[] bytes,
            bool upperCase)
        {
            // Each byte becomes exactly two hex digits, so the capacity is exact; byte 10 becomes
            // "0A" or "0a".
            var result = new StringBuilder(bytes.Length * 2);
            for (var i = 0; i < bytes.Length; i++)
            {
                result.Append(bytes[i].ToString(upperCase ? "X2" : "x2"));
            }
            return result.ToString();
        }

        public static bool CaseInsensitiveEquals(
            this char self,
            char aChar)
        {
            // Each char is boxed and formatted as a one-character string so that the ordinal,
            // case-insensitive string comparison can be applied to it.
            var areEqual = string.Equals((string.Format("{0}", (object) self)), (string.Format("{0}", (object) aChar)), StringComparison.OrdinalIgnoreCase);

            return areEqual;
        }

        public static bool CaseInsensitiveEquals(
            this string self,
            string aString)
        {
            var areEqual = string.Equals(self, aString, StringComparison.OrdinalIgnoreCase);

            return areEqual;
        }

        public static bool CaseInsensitiveStartsWith(
            this string self,
            string aString)
        {
            var result = self.StartsWith(aString, StringComparison.OrdinalIgnoreCase);

            return result;
        }

        public static bool CaseInsensitiveEndsWith(
            this string self,
            string aString)
        {
            var result = self.EndsWith(aString, StringComparison.OrdinalIgnoreCase);

            return result;
        }

        public static bool CaseInsensitiveContains(
            this string self,
            string aString)
        {
            // An empty aString matches at index 0, so the result is then true.
            var result = self.IndexOf(aString, StringComparison.OrdinalIgnoreCase) >= 0;

            return result;
        }

        public static bool CaseInsensitiveContains(
            this IEnumerable<string> self,
            string aString)
        {
            var result = self.Contains(aString, StringComparer.OrdinalIgnoreCase);

            return result;
        }

        [NotNull]
        public static IEnumerable<TSource> TransformedDuplicates<TSource>(
            [NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, TSource, bool> predicate,
            [NotNull] Func<TSource, TSource> transform,
            bool skipFirst = false)
        {
            // The list is materialised once because every element is compared against the whole
            // list, which makes the work quadratic.
            var enumerable = source.ToList();
            var duplicatesList = new List<List<TSource>>();
            foreach (var element in enumerable)
            {
                // A group is every e for which predicate(element, e) holds, kept in source order,
                // with element itself appended at the end if the predicate did not select it.
                var duplicatesSubList = enumerable.Where(e => predicate(element, e)).ToList();
                if (!duplicatesSubList.Contains(element)) { duplicatesSubList.Add(element); }
                // A group with the same members in the same order is kept only once. With a
                // symmetric, transitive predicate this gives one group per class; otherwise groups
                // can overlap and an element can be output more than once. For example, {"a", "A",
                // "b"} under case-insensitive equality gives the groups {"a", "A"} and {"b"}.
                var exists = duplicatesList.Any(l => l.SequenceEqual(duplicatesSubList));
                if (exists) { continue; }
                duplicatesList.Add(duplicatesSubList);
            }

            var result = new List<TSource>();
            // Output follows group order, not source order. Without skipFirst, every member of a
            // group of two or more is transformed. With skipFirst, the first member of each group
            // is kept and only the rest are transformed. In both modes a singleton passes through
            // unchanged.
            foreach (var duplicates in duplicatesList)
            {
                if (skipFirst)
                {
                    result.Add(duplicates.First());
                    result.AddRange(duplicates.Skip(1).Select(transform));
                }
                else
                {
                    result.AddRange(duplicates.Count != 1 ? duplicates.Select(transform) : duplicates);
                }
            }
            return result;
        }

        // https://stackoverflow.com/a/489421
        [NotNull]
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(
            [NotNull] this IEnumerable<TSource> source,
            Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (var element in source)
            {
                var key = keySelector(element);
                // HashSet.Add returns false for a key already seen, so the first element with each
                // key wins; keys use the default comparer.
                if (!seenKeys.Add(key)) { continue; }
                yield return element;
            }
        }

        public static void AddDictionary<TKey, TValue>(
            this IDictionary<TKey, TValue> self,
            IDictionary<TKey, TValue> otherDictionary)
        {
            foreach (var pair in otherDictionary)
            {
                // The indexer overwrites, so on a shared key the value from otherDictionary wins.
                self[pair.Key] = pair.Value;
            }
        }

        // https://stackoverflow.com/a/1423407
        public static HashSet<T> ToHashSet<T>(
            this IEnumerable<T> source,
            IEqualityComparer<T> comparer = null)
        {
            return new HashSet<T>(source, comparer);
        }

        public static IDictionary<TKey, TValue> RemoveNullRecursive<TKey, TValue>(this IDictionary<TKey, TValue> self) where TValue : class
        {
            // Builds a new dictionary without null-valued entries; self is not modified.
            var cleanedDictionary = self
                .Where(i => i.Value != null)
                .SafeToDictionary(i => i.Key, i => i.Value);

            // Only values that are IDictionary<object, object> are cleaned recursively, and other
            // dictionary types are kept as they are. ToList takes a snapshot of these entries
            // before their values are replaced in cleanedDictionary.
            foreach (var item in cleanedDictionary.Where(i => i.Value is IDictionary<object, object>).ToList())
            {
                if (!(item.Value is IDictionary<object, object> value))
                {
                    continue;
                }
                // ReSharper disable once PossiblyMistakenUseOfParamsMethod
                cleanedDictionary[item.Key] = (TValue) (object) value.RemoveNullRecursive();
            }

            return cleanedDictionary;
        }

        // https://stackoverflow.com/questions/17955451/linq-todictionary-equivalent-that-doesnt-throw-for-duplicate
        public static Dictionary<TKey, TElement> SafeToDictionary<TSource, TKey, TElement>(
            this IEnumerable<TSource> source,
            Func<TSource, TKey> keySelector,
            Func<TSource, TElement> elementSelector,
            IEqualityComparer<TKey> comparer = null)
        {
            var dictionary = new Dictionary<TKey, TElement>(comparer);

            // A null source gives an empty dictionary instead of an exception; a null comparer
            // falls back to the default one.
            if (source == null)
            {
                return dictionary;
            }

            foreach (var element in source)
            {
                // Because the assignment goes through the indexer, a repeated key keeps the last
                // element's value rather than throwing.
                dictionary[keySelector(element)] = elementSelector(element);
            }

            return dictionary;
        }

        // https://stackoverflow.com/a/1208247
        [CanBeNull]
        public static TValue Get<TKey, TValue>(
            this IDictionary<TKey, TValue> self,
            TKey key) where TValue : class
        {
            // A missing key leaves value at its default, which is null because TValue is a
            // reference type.
            self.TryGetValue(key, out var value);

            return value;
        }

        public static bool SurroundedWith(
            this string str,
            string surroundedWithStr,
            StringComparison stringComparison = StringComparison.CurrentCulture)
        {
            // Both checks look at the same whole string, so the two occurrences may overlap:
            // "a".SurroundedWith("a") and "aba".SurroundedWith("a") are both true.
            var result = str.StartsWith(surroundedWithStr, stringComparison) && str.EndsWith(surroundedWithStr, stringComparison);

            return result;
        }

        public static List<Range> GetRanges(
            this BitArray self,
            bool value)
        {
            // One pass opens a run at the first bit equal to value and closes it at the next
            // differing bit, passing the run's start and length to Range; a run still open at the
            // end reaches the last bit. For the bits {true, true, false, true} and value true, the
            // result is (0, 2) and (3, 1).
            var ranges = new List<Range>();
            int? index = null;
            for (var i = 0; i < self.Length; i++)
            {
                if (self[i] == value)
                {
                    if (!index.HasValue)
                    {
                        index = i;
                    }
                }
                else if (index.HasValue)
                {
                    ranges.Add(new Range((uint) index.Value, (uint) (i - index.Value)));
                    index = null;
                }
            }

            if (index.HasValue)
            {
                ranges.Add(new Range((uint) index.Value, (uint) (self.Length - index.Value)));
            }

            return ranges;
        }

        // https://stackoverflow.com/a/9617332
        [NotNull]
        public static IEnumerable<Enum> GetFlags(
            this Enum e)
        {
            // Yields every defined member whose bits are all set in e, so composite members are
            // included, and so is any zero-valued member, because HasFlag of 0 is always true.
            return Enum.GetValues(e.GetType()).Cast<Enum>().Where(e.HasFlag);
        }

        // https://stackoverflow.com/a/346230
        public static IEnumerable<TSource> SkipLast<TSource>(
            [NotNull] this IList<TSource> enumerable)
        {
            // For an empty list Count - 1 is -1, so nothing is yielded; Count is read again on
            // each step.
            for (var i = 0; i < enumerable.Count - 1; i++)
            {
                yield return enumerable[i];
            }
        }

        // https://stackoverflow.com/a/2776689
        [NotNull]
        public static string Truncate(this string str, int maxLength, TruncationStyle style = TruncationStyle.Crop)
        {
            // A string that is already short enough is returned as is, even when maxLength is zero
            // or negative.
            if (str.Length <= maxLength)
            {
                return str;
            }

            if (maxLength <= 0)
            {
                return string.Empty;
            }

            // With room for only one character, every style returns just the ellipsis, Crop
            // included.
            if (maxLength == 1)
            {
                return '…'.ToString();
            }

            string truncated = null;
            switch (style)
            {
                case TruncationStyle.Crop:
                    truncated = str.Substring(0, maxLength);
                    break;
                case TruncationStyle.EllipsisEnd:
                    // Each ellipsis style keeps maxLength - 1 original characters, so the result,
                    // ellipsis included, is exactly maxLength long.
                    truncated = str.Substring(0, maxLength - 1) + '…';
                    break;
                case TruncationStyle.EllipsisBegin:
                    truncated = '…' + str.Substring(str.Length - maxLength + 1);
                    break;
                case TruncationStyle.EllipsisMiddle:
                {
                    // The start keeps maxLength / 2 characters and the end keeps maxLength / 2 +
                    // maxLength % 2 - 1. For "abcdefghij", maxLength 5 gives "ab…ij" and maxLength
                    // 4 gives "ab…j".
                    var half = maxLength / 2;
                    var extra = 0;
                    if (maxLength % 2 != 0)
                    {
                        extra = 1;
                    }
                    var first = str.Substring(0, half);
                    var last = str.Substring(str.Length - (extra + half) + 1);
                    truncated = first + "…" + last;
                    break;
                }
                default:
                    throw new NotImplementedException();
            }

            return truncated;
        }
    }
}
