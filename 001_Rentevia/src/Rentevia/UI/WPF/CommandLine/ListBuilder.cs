/*
 * Builds a framed text listing. Callers chain Add, AddSeparator and AddNewLine, and each call
 * appends one entry object; Evaluate, which ToString also calls, renders them. Rendering first
 * measures the widest formatted row or titled separator. It then frames every entry at that inner
 * width, under a centered topic header and above a solid footer. Values are converted when added:
 * bools become the true or false words and nulls the null word, and a format that doesn't fit its
 * arguments is replaced by a space-separated one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Rentevia.UI.WPF.CommandLine
{
    /* Creates fancy lists like this below
     +++++++++++-------------SOME TOPIC--------------+++++++++++
     Attribute name                                     Value
     Attribute name                             some other value
     ++++++++++----------------------------------------+++++++++
    */
    public class ListBuilder
    {
        /// <summary>
        /// Wrapping the string in its own type lets a custom format reach Add; a plain string in
        /// first position binds to Add(params object[]) as a value.
        /// </summary>
        public class Format
        {
            public Format(string formatString)
            {
                Value = formatString;
            }

            public string Value { get; }
        }
        /// <summary>
        /// The label is left-aligned in 45 characters and the value right-aligned in 24, with one
        /// space between, so a default row is 70 characters wide.
        /// </summary>
        public static readonly string DefaultFormat = $"{{0,{DefaultFormatAlignmentLeftRow}}} {{1,{DefaultFormatAlignmentRightRow}}}";
        public const int DefaultFormatAlignmentLeftRow = -45;
        public const int DefaultFormatAlignmentRightRow = 24;
        public const char DefaultFrameChar = '+';
        public const char DefaultSeparatorChar = '-';

        private abstract class AbstractFormatEntry
        {
            public abstract string BuildString(int maxLength);
        }
        /// <summary>
        /// The '\n' passed to the base is stored as Separator, but this BuildString returns
        /// maxLength spaces, so the entry renders as a blank framed row.
        /// </summary>
        private class NewLineEntry:SeparatorEntry
        {
            public NewLineEntry() :base(NewLine)
            {
            }
            const char RowSymbol = ' ';
            public override string BuildString(int maxLength) => Repeat(RowSymbol, maxLength);
        }
        private class SeparatorEntry : AbstractFormatEntry
        {
            public SeparatorEntry(char separator)
            {
                Separator = separator;
            }

            public char Separator { get; }

            public override string BuildString(int maxLength) => Repeat(Separator, maxLength);
        }

        private class SeparatorEntryWithTitle : SeparatorEntry
        {
            public SeparatorEntryWithTitle(char separator, string title) : base(separator)
            {
                Title = title;
            }

            public string Title { get; }

            /// <summary>
            /// An odd title gets one separator appended so both sides take equal halves; the result
            /// is half the leftover width on each side, then the title, then one more separator.
            /// Example: " Net " (5) becomes " Net -" (6), and at width 70 each side gets 32, giving
            /// 71 characters; at width 71 the result is exactly 71.
            /// </summary>
            public override string BuildString(int maxLength)
            {
                string titleCpy = Title;
                if (Title.Length % 2 == 1)
                {
                    titleCpy += Separator;
                }
                if (maxLength < titleCpy.Length) maxLength = titleCpy.Length;

                return
                    $"{Repeat(Separator, (maxLength - titleCpy.Length)/2)}{titleCpy}{Repeat(Separator, (maxLength - titleCpy.Length)/2)}{Separator}";

            }
        }

        private class FormatEntry : AbstractFormatEntry
        {
            public FormatEntry(string format, List<object> entries)
            {
                Format = format;
                Entries = entries;
            }

            public string Format { get; }

            public List<object> Entries { get; }

            /// <summary>
            /// The values were converted in Add, and maxLength has no effect on the result.
            /// </summary>
            public override string BuildString(int maxLength) => string.Format(Format, Entries.ToArray());

        }
        
        private readonly List<AbstractFormatEntry> _entries;
        private const char NewLine = '\n';
        private const string OuterFormatTemplate = "{0} {1} {0}\n";
        /// <summary>
        /// The row template is frame, space, content, space, frame, newline; Evaluate measures it
        /// and inserts an alignment into it for each entry.
        /// </summary>
        private readonly string _outerFormat = OuterFormatTemplate;

        private string _listTopic;
        private readonly string _fmt;
        private readonly string _trueValue;
        private readonly string _falseValue;
        private readonly string _nullValue;
        private readonly char _frame;
        private readonly char _separator;
        public ListBuilder(string listTopic = null, string format = null, string trueValue = null, string falseValue = null, string nullValue = null, char? frame = null, char? separator = null)
        {
            _entries = new List<AbstractFormatEntry>();
            _listTopic = listTopic ?? "";
            _fmt = format ?? DefaultFormat;
            _trueValue = trueValue ?? "enabled";
            _falseValue = falseValue ?? "disabled";
            _nullValue = nullValue ?? "not set";
            _frame = frame ?? DefaultFrameChar;
            _separator = separator ?? DefaultSeparatorChar;

        }

        public ListBuilder Add(Format customFormat, params object[] otherArgs)
        {
            // A null format, or one that string.Format rejects for these arguments, is replaced by
            // a generated one before anything is stored.
            customFormat = ValidatedFormatString(customFormat, otherArgs);
            var argList = new List<object>();
            // A null array yields a single null argument that isn't mapped to the null word.
            if (otherArgs == null)
            {
                argList.Add(null);
            }
            else
            {
                argList.AddRange(otherArgs.Select(arg =>
                {
                    if (arg is bool)
                    {
                        return (bool)arg ? _trueValue : _falseValue;
                    }
                    return arg ?? _nullValue;
                }));
            }

            _entries.Add(new FormatEntry(customFormat.Value, argList));
            return this;
        }

        private Format ValidatedFormatString(Format customFormat, object[] otherArgs)
        {
            if (customFormat?.Value == null) return new Format(GenerateFormatString(otherArgs));
            try
            {
                // Only FormatException is caught. The default format with one argument references
                // {1} and throws, so Add("Name") falls back to "{0}"; extra arguments don't throw
                // and are left out.
                string.Format(customFormat.Value, otherArgs);
            }
            catch (FormatException)
            {
                return new Format(GenerateFormatString(otherArgs));
            }
            return customFormat;
        }

        private string GenerateFormatString(object[] args)
        {
            if (args == null) return "";
            
            string formatString= "";
            // Three arguments give "{0} {1} {2}"; Trim removes the trailing space.
            for (int i = 0; i < args.Length; i++)
            {
                formatString += $"{{{i}}} ";
            }

            return formatString.Trim();
        }

        public ListBuilder Add(params object[] otherArgs)
        {
            return Add(new Format(_fmt), otherArgs);
        }

        public ListBuilder AddSeparator(char? customSeparator = null)
        {
            _entries.Add(new SeparatorEntry(customSeparator ?? _separator));
            return this;
        }

        public ListBuilder AddSeparator(string title, char? customSeparator = null)
        {
            // A null or empty title falls back to a plain separator; otherwise the trimmed title
            // gets one space on each side.
            if (string.IsNullOrEmpty(title)) return AddSeparator(customSeparator);
            _entries.Add(new SeparatorEntryWithTitle(customSeparator ?? _separator, $" {title.Trim()} "));
            return this;
        }

        public ListBuilder AddNewLine()
        {
            _entries.Add(new NewLineEntry());
            return this;
        }

        public string Evaluate()
        {
            var sb = new StringBuilder();
            // rowLength adds both frames, two spaces and the newline to the inner width: an inner
            // width of 70 gives 75.
            int innerFormatRowLength = GetInnerFormatRowLength();


            int rowLength =
                string.Format(_outerFormat, _frame,
                    Repeat(" ", innerFormatRowLength))
                    .Length;
            if (!string.IsNullOrEmpty(_listTopic))
            {
                // Trimming before padding keeps repeated Evaluate or ToString calls from widening
                // the topic, since the padded value is stored back.
                _listTopic = $" {_listTopic.Trim()} ";
            }
            // With rowLength 75 and topic " NET " (5), each side gets 34 frames, 73 characters in
            // all, and the loop adds frames up to 74, the width of each row without its newline. A
            // longer topic gets no extra frames.
            sb.AppendFormat("{0}{1}{0}", Repeat(_frame, Math.Max(((rowLength - _listTopic.Length)/2)-1, 0)), _listTopic);
            for (int i = rowLength - (sb.Length + 1); i > 0; i--)
            {
                sb.Append(_frame);
            }
            sb.AppendLine();

            foreach (var entry in _entries)
            {
                // The alignment lands in the last placeholder, the closing frame, and right-aligns
                // it so rows end in one column. A 50-character entry at width 70 gets {0,21},
                // which puts 20 spaces before the frame, matching {0,1} on a 70-character entry.
                string adjustedOuterFormat =
                    _outerFormat.Insert(_outerFormat.LastIndexOf("}", StringComparison.Ordinal),
                        "," + (innerFormatRowLength - entry.BuildString(innerFormatRowLength).Length + 1));

                var tmp = string.Format(adjustedOuterFormat, _frame, entry.BuildString(innerFormatRowLength));
                sb.Append(tmp);
            }

            // The footer is a solid run of frames as wide as the header.
            sb.AppendLine(Repeat(_frame, rowLength - 1));

            return sb.ToString();
        }

        private static string Repeat(char c, int times)
        {
            return Repeat(c.ToString(), times);
        }

        private static string Repeat(string str, int times)
        {
            return string.Concat(Enumerable.Repeat(str, times));
        }

        private int GetInnerFormatRowLength()
        {
            int maxItemCount = 0;
            // Only formatted rows and titled separators are measured; plain separators and blank
            // rows fill whatever width is found.
            foreach (var format in _entries.Where(it => it is SeparatorEntryWithTitle || it is FormatEntry))
            {
                // Each entry is built with the width found so far, so a titled separator measured
                // after a 70-character row reports 71, and 71 becomes the width.
                maxItemCount = Math.Max(maxItemCount, format.BuildString(maxItemCount).Length);
            }
            return maxItemCount;

        }

        public override string ToString()
        {
            return Evaluate();
        }
    }
}
