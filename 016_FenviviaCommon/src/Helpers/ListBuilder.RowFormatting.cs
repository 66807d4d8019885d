namespace Fenvivia.Common.Helpers
{
    public partial class ListBuilder
    {
        private sealed partial class Row
        {
            public override string GetFormattedStringInternal(int maxWidth)
            {
                return string.Format(_format, _otherArgs.ToArray());
            }
        }

        private partial class Separator
        {
            /// <summary>
            /// A line of separator characters as wide as the list; a Break gives one empty line.
            /// </summary>
            public override string GetFormattedStringInternal(int maxWidth)
            {
                return _separatorChar == '\n' ? string.Empty : new string(_separatorChar, maxWidth);
            }
        }

        private sealed partial class SeparatorWithTitle
        {
            /// <summary>
            /// The title sits in the middle of the separator line.
            /// </summary>
            public override string GetFormattedStringInternal(int maxWidth)
            {
                var line = base.GetFormattedStringInternal(maxWidth);
                if (_title.Length >= line.Length)
                {
                    return _title;
                }

                var start = (line.Length - _title.Length) / 2;
                return line.Substring(0, start) + _title + line.Substring(start + _title.Length);
            }
        }
    }
}
