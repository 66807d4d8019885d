using System;
using System.Windows;
using Microsoft.Practices.ServiceLocation;
using Rentevia.Common;
using Rentevia.Core.ISessions;
using Rentevia.Core;
using Microsoft.Win32;
using System.Windows.Interop;
using Rentevia.Common.Drive;
using Rentevia.Core.IUserManagement;
using Common4Dev;

namespace Rentevia.UserInterface
{
    /// <summary>
    /// Thrown to signal that authentication has expired; it carries no extra data.
    /// </summary>
    public class AuthExpiredException : Exception { }
}
