/*
 * Holds the values of a group-management command's options: single-valued settings are plain
 * strings, repeatable ones collect into lists, and the List flag comes from the IListableOptions
 * contract.
 */
using System.Collections.Generic;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Mono.Options;

namespace Rentevia.UI.WPF.CommandLine.Commands.BcUserAvailableCommands
{
    public class GroupOptions : IListableOptions
    {
        public string AddGroup { get; set; }
        public string RemoveGroup { get; set; }
        /// <summary>
        /// The four list properties are get-only and created empty, so callers add entries to them
        /// rather than replace them, and they are never null.
        /// </summary>
        public IList<string> AddGroupMember { get; } = new List<string>();
        public IList<string> RemoveGroupMember { get; } = new List<string>();
        public IList<string> GrantOwnership { get; } = new List<string>();
        public IList<string> RevokeOwnerShip { get; } = new List<string>();
        public string GroupName { get; set; }
        public string LeaveGroup { get; set; }
        public string RenameGroup { get; set; }
        public bool List { get; set; }
    }

   
}
