/*
 * A TextWriter base that turns every Write and WriteLine overload into a string and hands it to
 * one of two abstract methods. Subclasses decide where text goes by overriding only WriteProxy and
 * WriteLineProxy. float, double and decimal use the invariant culture, other numbers use their
 * default ToString, and format overloads are expanded with string.Format first. Subclasses must
 * still provide Encoding, which TextWriter leaves abstract.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Rentevia.UI.WPF.Messaging
{
    /// <summary>
    /// Adapter for redirecting text output of any writable type (i.e. Console, custom TextWriters, file handlers)
    /// </summary>
    public abstract class AbstractProxyTextWriter : TextWriter
    {
        /// <summary>
        /// Receives one WriteLine call's text without a newline, so the implementation adds the
        /// line break. The value is null for the argument-less WriteLine.
        /// </summary>
        protected abstract void WriteLineProxy(string value = null);
        /// <summary>
        /// Receives one Write call's text. It may be null, e.g. from Write with a null string or
        /// object.
        /// </summary>
        protected abstract void WriteProxy(string value = null);

        protected AbstractProxyTextWriter()
        {
        }

        /// <summary>
        /// TextWriter stores this provider and exposes it as FormatProvider.
        /// </summary>
        protected AbstractProxyTextWriter(IFormatProvider formatProvider)
            : base(formatProvider)
        {
        }

        //#/////////////////////////////
        // Write
        //#/////////////////////////////

        public override void Write(char value)
        {
            WriteProxy(value.ToString());
        }

        public override void Write(char[] buffer)
        {
            // The generic IEnumerable<char> overload of String.Join applies here, so the
            // characters are concatenated, e.g. {'a','b'} gives "ab".
            WriteProxy(String.Join(String.Empty, buffer));
        }

        public override void Write(char[] buffer, int index, int count)
        {
            // Skip and Take clamp to the array's bounds, e.g. index 1 and count 2 over "abcd" give
            // "bc".
            WriteProxy(String.Join(String.Empty, buffer.Skip(index).Take(count)));
        }

        public override void Write(bool value)
        {
            // Produces "True" or "False".
            WriteProxy(value.ToString());
        }

        public override void Write(int value)
        {
            // Integer overloads use the default ToString, which follows the current culture.
            WriteProxy(value.ToString());
        }

        public override void Write(uint value)
        {
            WriteProxy(value.ToString());
        }

        public override void Write(long value)
        {
            WriteProxy(value.ToString());
        }

        public override void Write(ulong value)
        {
            WriteProxy(value.ToString());
        }

        public override void Write(float value)
        {
            // The invariant culture keeps '.' as the decimal separator, so 2.5f writes "2.5" under
            // any culture.
            WriteProxy(value.ToString(CultureInfo.InvariantCulture));
        }

        public override void Write(double value)
        {
            WriteProxy(value.ToString(CultureInfo.InvariantCulture));
        }

        public override void Write(decimal value)
        {
            WriteProxy(value.ToString(CultureInfo.InvariantCulture));
        }

        public override void Write(string value)
        {
            WriteProxy(value);
        }

        public override void Write(object value)
        {
            // A null object forwards null rather than an empty string.
            WriteProxy(value?.ToString());
        }

        public override void Write(string format, object arg0)
        {
            // string.Format uses the current culture, so a double argument of 2.5 prints "2,5"
            // under a culture with a decimal comma.
            WriteProxy(string.Format(format, arg0));
        }

        public override void Write(string format, object arg0, object arg1)
        {
            WriteProxy(string.Format(format, arg0, arg1));
        }

        public override void Write(string format, object arg0, object arg1, object arg2)
        {
            WriteProxy(string.Format(format, arg0, arg1, arg2));
        }

        public override void Write(string format, params object[] arg)
        {
            WriteProxy(string.Format(format, arg));
        }
        
        //#/////////////////////////////
        // WriteLine
        //#/////////////////////////////

        public override void WriteLine()
        {
            // Relies on the default null argument. SignalAwareConsole turns null into an empty
            // line.
            WriteLineProxy();
        }

        public override void WriteLine(char value)
        {
            // The WriteLine overloads mirror the Write overloads one for one, ending in
            // WriteLineProxy instead.
            WriteLineProxy(value.ToString());
        }

        public override void WriteLine(char[] buffer)
        {
            WriteLineProxy(String.Join(String.Empty, buffer));
        }

        public override void WriteLine(char[] buffer, int index, int count)
        {
            WriteLineProxy(String.Join(String.Empty, buffer.Skip(index).Take(count)));
        }

        public override void WriteLine(bool value)
        {
            WriteLineProxy(value.ToString());
        }

        public override void WriteLine(int value)
        {
            WriteLineProxy(value.ToString());
        }

        public override void WriteLine(uint value)
        {
            WriteLineProxy(value.ToString());
        }

        public override void WriteLine(long value)
        {
            WriteLineProxy(value.ToString());
        }

        public override void WriteLine(ulong value)
        {
            WriteLineProxy(value.ToString());
        }

        /// <summary>
        /// Formatted with the invariant culture, as in Write(float).
        /// </summary>
        public override void WriteLine(float value)
        {
            WriteLineProxy(value.ToString(CultureInfo.InvariantCulture));
        }

        public override void WriteLine(double value)
        {
            WriteLineProxy(value.ToString(CultureInfo.InvariantCulture));
        }

        public override void WriteLine(decimal value)
        {
            WriteLineProxy(value.ToString(CultureInfo.InvariantCulture));
        }

        public override void WriteLine(string value)
        {
            WriteLineProxy(value);
        }

        public override void WriteLine(object value)
        {
            WriteLineProxy(value?.ToString());
        }

        public override void WriteLine(string format, object arg0)
        {
            WriteLineProxy(string.Format(format, arg0));
        }

        public override void WriteLine(string format, object arg0, object arg1)
        {
            WriteLineProxy(string.Format(format, arg0, arg1));
        }

        public override void WriteLine(string format, object arg0, object arg1, object arg2)
        {
            WriteLineProxy(string.Format(format, arg0, arg1, arg2));
        }

        public override void WriteLine(string format, params object[] arg)
        {
            WriteLineProxy(string.Format(format, arg));
        }
    }
}
