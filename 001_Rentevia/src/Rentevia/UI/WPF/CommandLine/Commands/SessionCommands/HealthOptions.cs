/*
 * Settings for the health command. As a RecursiveEnumerableContext it also carries the recursion
 * depths and exclude-root setting, so the whole object is handed to the chained operations. The
 * command always sets ShowUI to true.
 */
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using System.Collections.Generic;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    public class HealthOptions : RecursiveEnumerableContext, IFileOptions
    {
        public IList<string> Files { get; set; } = new List<string>();

        public bool ResolveConflicts { get; set; } = false;

        public bool RepairFileFormat { get; set; } = false;

        public bool Base64Encoded { get; set; } = false;

        public bool Physical { get; set; } = false;

        public bool ShowUI { get; set; } = false;
    }
}
