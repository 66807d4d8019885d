/*
 * Carries the option values for a group command: single-value options to add, remove, name, leave
 * or rename a group, a flag for listing, and lists of member and ownership targets that can each
 * hold several values.
 */
using System.Collections.Generic;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    public class GroupOptions : IListableOptions
    {
        #region Properties

        /// <summary>
        /// These lists are get-only and start empty, so a new instance never returns null for them
        /// and callers fill them by adding items.
        /// </summary>
        public IList<string> AddGroupMember { get;} = new List<string>();
        public IList<string> RemoveGroupMember { get;} = new List<string>();
        public IList<string> GrantOwnership { get;} = new List<string>();
        public IList<string> RevokeOwnerShip { get;} = new List<string>();

        #endregion

        #region Options

        public string AddGroup { get; set; }
        public string RemoveGroup { get; set; }
        public string GroupName { get; set; }
        public string LeaveGroup { get; set; }
        public string RenameGroup { get; set; }
        public bool List { get; set; }

        #endregion
    }
}
