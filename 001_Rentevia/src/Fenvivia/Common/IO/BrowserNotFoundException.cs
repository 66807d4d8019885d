/*
 * An exception derived from FileNotFoundException whose three constructors only pass the message
 * and inner exception to the base, so file-not-found handlers catch it too.
 */
using System;
using System.IO;

namespace Fenvivia.Common.IO
{
    public class BrowserNotFoundException : FileNotFoundException
    {
        public BrowserNotFoundException() :
            base()
        {
        }

        public BrowserNotFoundException(string message) :
            base(message)
        {
        }

        public BrowserNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
