/*
 * Builds a framed plain-text table. The fluent Add, AddSeparator and AddNewLine calls queue rows,
 * and nothing is rendered until Evaluate or ToString runs. Each Add checks its format against the
 * arguments and falls back to one that just concatenates them; booleans and null elements become
 * the configured texts before a Row is stored. Evaluate first finds the widest line of every
 * non-break row. It then writes a top border carrying the optional topic, one framed line per row
 * line with the right frame padded to that width, and a bottom border.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Fenvivia.Common.Helpers
{
    public partial class ListBuilder
    {
        public const int DefaultFormatAlignmentLeftRow = -45;
        public const int DefaultFormatAlignmentRightRow = 24;
        /// <summary>
        /// With the two constants this yields the text {0,-45}{1,24}.
        /// </summary>
        public static readonly string DefaultFormat = string.Format("{{0,{0}}}{{1,{1}}}", DefaultFormatAlignmentLeftRow, DefaultFormatAlignmentRightRow);
        public class Format
        {
            private readonly string _value;

            public Format(string formatString)
            {
                _value = formatString;
            }

            public string Value
            {
                get { return _value; }
            }
        }

        public const char DefaultFrameChar = '+';
        public const char DefaultSeparatorChar = '-';

        /// <summary>
        /// Rows in insertion order; Evaluate renders them in this order and RemoveLast drops the
        /// tail.
        /// </summary>
        private readonly List<RowBase> _rows = new List<RowBase>();
        private readonly string _falseValue;
        private readonly string _format;
        private readonly char _frameChar;
        private readonly string _nullValue;
        /// <summary>
        /// Line template of frame, space, content, space, frame and LF. Evaluate measures the total
        /// width with it and adds a right alignment to its last placeholder for each line.
        /// </summary>
        private readonly string _rowFormatBottom = "{0} {1} {0}\n";
        private readonly char _separatorChar;
        private readonly string _trueValue;
        private readonly string _listTopic;
        /// <summary>
        /// Every null argument takes a default, so no field is null; an empty topic gives a plain
        /// top border.
        /// </summary>
        public ListBuilder(string listTopic = null, string format = null, string trueValue = null, string falseValue = null, string nullValue = null, char? frame = null, char? separator = null)
        {
            _listTopic = listTopic ?? string.Empty;
            _format = format ?? DefaultFormat;
            _trueValue = trueValue ?? "true";
            _falseValue = falseValue ?? "false";
            _nullValue = nullValue ?? "(null)";
            _frameChar = frame ?? DefaultFrameChar;
            _separatorChar = separator ?? DefaultSeparatorChar;
        }

        public ListBuilder Add(Format customFormat, params object[] otherArgs)
        {
            // The format is checked against the raw arguments, before booleans and nulls are
            // replaced.
            customFormat = CheckFormat(customFormat, otherArgs);
            var otherArgsFormatted = new List<object>();
            // A null array, as opposed to a null element, is stored as one null argument that is
            // not mapped to the null text.
            if (otherArgs == null)
            {
                otherArgsFormatted.Add(null);
            }
            else
            {
                otherArgsFormatted.AddRange(otherArgs.Select(CheckOtherArgs));
            }

            _rows.Add(new Row(customFormat.Value, otherArgsFormatted));

            return this;
        }

        /// <summary>
        /// Keeps the given format if string.Format accepts it with these arguments; a null format,
        /// or one that throws FormatException, is replaced by the generated fallback. Example:
        /// DefaultFormat with the single argument "a" refers to index 1, throws, and becomes "{0}".
        /// </summary>
        private Format CheckFormat(Format format, object[] otherArgs)
        {
            if (format?.Value == null)
                format = new Format(CheckFormat(otherArgs));
            else
            {
                try
                {
                    // Run only to provoke the exception; the formatted text is discarded.
                    string.Format(format.Value, otherArgs);
                }
                catch (FormatException)
                {
                    format = new Format(CheckFormat(otherArgs));
                }
            }
            return format;
        }

        /// <summary>
        /// One placeholder per argument with nothing between them, e.g. three arguments give
        /// "{0}{1}{2}"; a null array yields an empty format.
        /// </summary>
        private string CheckFormat(object[] otherArgs)
        {
            if (otherArgs == null)
            {
                return string.Empty;
            }
            var format = string.Empty;
            for (var i = 0; i < otherArgs.Length; i++)
            {
                format += string.Format("{{{0}}}", i);
            }
            return format.Trim();
        }

        /// <summary>
        /// Removes the last added row.
        /// </summary>
        /// <returns>true if the row was removed; otherwise, false. This method also returns false if the item was not found in the list.</returns>
        public bool RemoveLast()
        {
            // Needed because Last() throws on an empty list.
            if (_rows.Count == 0)
                return false;
            var item = _rows.Last();
            return _rows.Remove(item);
        }

        public ListBuilder Add(params object[] otherArgs)
        {
            var add = Add(new Format(_format), otherArgs);
            return add;
        }

        public ListBuilder AddSeparator(char? customSeparator = null)
        {
            _rows.Add(new Separator(customSeparator ?? _separatorChar));
            return this;
        }

        public ListBuilder AddSeparator(string title, char? customSeparator = null)
        {
            // A whitespace-only title is not caught here and becomes "{  }" after trimming.
            if (string.IsNullOrEmpty(title))
                return AddSeparator(customSeparator);
            // E.g. " Totals " becomes "{ Totals }".
            _rows.Add(new SeparatorWithTitle(customSeparator ?? _separatorChar, string.Format("{{ {0} }}", title.Trim())));
            return this;
        }

        public ListBuilder AddNewLine()
        {
            // Break rows are left out of the width measurement.
            _rows.Add(new Break());
            return this;
        }

        public string Evaluate()
        {
            var sb = new StringBuilder();
            //Einheitliche Breite der Elemente ermitteln

            int maxInnerSpan = GetMaxInnerSpan();

            // Width of one framed line including its LF, i.e. maxInnerSpan + 5; an inner span of
            // 10 gives 15.
            int width = string.Format(_rowFormatBottom, _frameChar, Repeat('-', maxInnerSpan)).Length;

            var listTopic = _listTopic;
            if (!string.IsNullOrEmpty(listTopic))
                listTopic = '-' + listTopic.Trim() + '-';
            // Centres the topic between two equal runs of frame characters. With width 15 and
            // "-Sum-", each run is (15 - 1 - 5) / 2 - 1 = 3, giving "+++ -Sum- +++". Math.Max
            // keeps Repeat from getting a negative count.
            sb.AppendFormat("{0} {1} {0}", Repeat(_frameChar, Math.Max((width - 1 - listTopic.Length)/2 - 1, 0)), listTopic);

            // sb holds only the top line here, so this pads it to width - 1 characters; the
            // example gains one '+' for 14. For a topic too long to fit, the count is negative and
            // nothing is added.
            var topBorderCount = width - (sb.Length + 1);
            for (var i = 0; i < topBorderCount; i++)
            {
                sb.Append(_frameChar);
            }

            sb.AppendLine();

            //Ausgabe
            foreach (RowBase row in _rows)
            {
                // Gap between this row's longest line and the inner span, plus one for the frame
                // itself; span 10 and a longest line of 4 give 7.
                int rightAlignment = maxInnerSpan - row.GetFormattedStringInternal(maxInnerSpan).Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.None).Max(line=>line.Length) + 1;

                // Inserts before the last brace, making "{0} {1} {0,7}\n", so the closing frame is
                // right-aligned and each row's longest line ends in the same column.
                var format = _rowFormatBottom.Insert(_rowFormatBottom.LastIndexOf("}", StringComparison.Ordinal), "," + rightAlignment);

                // Every line of a multi-line row uses the alignment of that row's longest line.
                foreach (var rowElement in row.GetFormattedStringInternal(maxInnerSpan).Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.None))
                {
                    sb.Append(string.Format(format, _frameChar, rowElement));
                }
            }

            sb.AppendLine(Repeat(_frameChar, width - 1));
            return sb.ToString();


        }

        private static string Repeat(char ch, int i)
        {
            var repeat = Repeat(ch.ToString(), i);
            return repeat;
        }

        private static string Repeat(string str, int i)
        {
            // Enumerable.Repeat throws on a negative count.
            var result = string.Concat(Enumerable.Repeat(str, i));
            return result;
        }

        private int GetMaxInnerSpan()
        {
            int maxInnerSpan = 0;
            // With no rows other than breaks, the span stays 0 and Evaluate draws an empty frame.
            foreach (RowBase row in _rows.Where(row => !(row is Break)))
            {
                // Each row is formatted with the running maximum, not the final one, so
                // width-dependent output is measured at a smaller width than Evaluate uses.
                string[] rows = row.GetFormattedStringInternal(maxInnerSpan).Split(new[] {Environment.NewLine, "\n"}, StringSplitOptions.None);
                // Split always returns at least one element, so Max cannot throw here.
                maxInnerSpan = Math.Max(maxInnerSpan, rows.Max(r => r.Length));
            }
            return maxInnerSpan;
        }

        public override string ToString()
        {
            var evaluate = Evaluate();
            return evaluate;
        }

        private object CheckOtherArgs(object o)
        {
            if (o is bool)
            {
                return (bool)o ? _trueValue : _falseValue;
            }
            return o ?? _nullValue;
        }

        /// <summary>
        /// Evaluate and GetMaxInnerSpan use only this method, passing the inner width.
        /// </summary>
        private abstract class RowBase
        {
            public abstract string GetFormattedStringInternal(int maxWidth);
        }

        private sealed partial class Row : RowBase
        {
            /// <summary>
            /// Already checked by CheckFormat against the raw arguments.
            /// </summary>
            private readonly string _format;
            /// <summary>
            /// Arguments after the bool and null mapping.
            /// </summary>
            private readonly List<object> _otherArgs;
            public Row(string format, List<object> otherArgs)
            {
                _format = format;
                _otherArgs = otherArgs;
            }
        }

        private sealed class Break : Separator
        {
            public Break() : base('\n')
            {
            }
        }

        private partial class Separator : RowBase
        {
            private readonly char _separatorChar;

            public Separator(char separatorChar)
            {
                _separatorChar = separatorChar;
            }
        }

        private sealed partial class SeparatorWithTitle : Separator
        {
            private readonly string _title;
            public SeparatorWithTitle(char separatorChar, string title) : base(separatorChar)
            {
                _title = title;
            }
        }
    }
}
