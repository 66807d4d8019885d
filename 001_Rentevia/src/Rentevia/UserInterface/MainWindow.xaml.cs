/*
 * Declares AuthExpiredException, which adds no members to Exception.
 */
using System;
using System.Windows;
using Rentevia.Common;
using Rentevia.Core.ISessions;
using Rentevia.Core;
using Microsoft.Win32;
using System.Windows.Interop;

namespace Rentevia.UserInterface
{
    public class AuthExpiredException : Exception { }
}
