/*
 * Carries the parsed settings for a file operation: the Copy and Move flags, the source entries
 * collected in From, and the single destination in To.
 */
using Rentevia.Core;
using Rentevia.Core.Exceptions;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using GalaSoft.MvvmLight.Ioc;
using System.Collections.Generic;
using Rentevia.Desktop;
using Rentevia.Desktop.BulkOperation;
using Rentevia.Desktop.Locations;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.UI.WPF.CommandLine.Commands.PipeCommands
{
    public class FileOperationsOptions : IOptions
    {
        public bool Copy
        {
            get;
            set;
        }

        public bool Move
        {
            get;
            set;
        }

        /// <summary>
        /// The list starts empty and is never replaced, so callers add sources to it rather than
        /// assign a new list.
        /// </summary>
        public IList<string> From { get; } = new List<string>();

        public string To
        {
            get;
            set;
        }
    }
}
