/*
 * Writes console output, optionally starting a new line with a timestamp; the single-argument
 * overload always starts a new line.
 */
using System;

namespace Rentevia.Importer
{
    class ImporterUtils
    {
        public static void Write(string text)
        {
            Write(true, "{0}", text);
        }

        public static void Write(Boolean newLine, string format, params Object[] args)
        {
            if (newLine)
            {
                // Format "HH:mm:ffff" gives hours, minutes and ten-thousandths of a second; the
                // text is passed as an argument, so braces in it aren't read as placeholders.
                format = DateTime.Now.ToString(Environment.NewLine + "HH:mm:ffff | ") + format;
                Console.Write(format, args);
            }
            else
            {
                Console.Write(format, args);
            }
        }
    }
}
