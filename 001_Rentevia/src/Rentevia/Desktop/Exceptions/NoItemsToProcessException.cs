/*
 * Plain exception whose message is always the fixed no-items-to-process description; it takes no
 * arguments.
 */
using Rentevia.Assets.Strings;
using System;

namespace Rentevia.Desktop.Exceptions
{
    public class NoItemsToProcessException : Exception
    {
        public NoItemsToProcessException() : base(SecStrings.DESC_NoItemsToProcess)
        {
        }
    }
}
