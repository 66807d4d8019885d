/*
 * Implements ITimedLogger by writing each call straight to the process console as one line.
 * Timestamps is fixed at false, the exception overloads print the exception's Message, and Info is
 * the one method that changes the text color.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Rentevia.Core.Log;
using Exceptionless;

namespace Rentevia.UI.WPF.CommandLine
{
    public class ConsoleLogger : ITimedLogger
    {
        public bool Timestamps
        {
            get { return false; }
        }

        public IEnumerable<string> Severities { get; set; }

        public LogLevel MinLevel { get; set; }

        public void Log(string message, string severity = null, int? elapsedTime = null)
        {
            Console.WriteLine(message);
        }

        public void Debug(string message, string severity = null)
        {
            Console.WriteLine(message);
        }

        public void Info(string message, string severity = null)
        {
            // The previous foreground color is saved and restored, so Info's dark gray doesn't
            // carry over to later console output.
            ConsoleColor color = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.DarkGray;
            Console.WriteLine(message);
            Console.ForegroundColor = color;
        }

        public void Warning(string message, string severity = null)
        {
            Console.WriteLine(message);
        }

        public void Warning(Exception exception, string severity = null)
        {
            // Only the Message is written; the stack trace and inner exceptions don't reach the
            // console.
            Console.WriteLine(exception.Message);
        }

        public void Error(string message, string severity = null)
        {
            Console.WriteLine(message);
        }

        public void Error(Exception exception, string severity = null)
        {
            Console.WriteLine(exception.Message);
        }

        public string File { get; set; }
    }
}
