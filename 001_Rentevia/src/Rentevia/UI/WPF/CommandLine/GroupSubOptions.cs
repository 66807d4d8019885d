/*
 * Declares the group verb's options: a --group target, member and ownership lists, and leave and
 * rename actions, on top of the inherited list, add/remove and login options. All of these action
 * options share MutExSet1, while --group stays outside it so that it can accompany them. List
 * values are split on commas, so "--add-group-members m1,m2" gives two entries.
 */
using System.Collections.Generic;
using CommandLine;

namespace Rentevia.UI.WPF.CommandLine
{
    class GroupSubOptions : ListAddRemSubOptions
    {
        /// <summary>
        /// These constants hold the same strings as the attribute literals below, but the
        /// attributes do not use them, so renaming an option means changing both.
        /// </summary>
        internal const string Gp = "group";
        internal const string AddGMember = "add-group-members";
        internal const string RemGMember = "remove-group-members";
        /// <summary>
        /// GrandO and RevokeO hold the ownership option names.
        /// </summary>
        internal const string GrandO = "grand-ownership";
        internal const string RevokeO = "revoke-ownership";
        internal const string LeaveGrp = "leave-group";
        internal const string RenampeGrp = "rename-group";
        private const string MemberHelpText = "Params: A comma-separated list of email adresses of members, requires --group option.(cannot be used with other options)";

        /// <summary>
        /// Not Required, so the parser does not enforce the help text's demand for --group
        /// alongside the member lists.
        /// </summary>
        [Option("group", Required = false, HelpText = "The group (name oder id) used in --grand-ownership, --remove-group-membersand --add-group-members.")]
        public string GroupName { get; set; }

        [OptionList("add-group-members", Required = false, MutuallyExclusiveSet = "MutExSet1", Separator = ',', HelpText = MemberHelpText)]
        public IList<string> AddGroupMember { get; set; }

        [OptionList("remove-group-members", Required = false, MutuallyExclusiveSet = "MutExSet1", Separator = ',', HelpText = MemberHelpText)]
        public IList<string> RemoveGroupMember { get; set; }

        [OptionList("grand-ownership", Required = false, MutuallyExclusiveSet = "MutExSet1", Separator = ',', HelpText = MemberHelpText)]
        public IList<string> GrandOwnership { get; set; }

        /// <summary>
        /// Uses its own long name, separate from GrandOwnership, so each property is bound to its
        /// own option name.
        /// </summary>
        [OptionList("revoke-ownership", Required = false, MutuallyExclusiveSet = "MutExSet1", Separator = ',', HelpText = MemberHelpText)]
        public IList<string> RevokeOwnerShip { get; set; }

        [Option("leave-group", Required = false, MutuallyExclusiveSet = "MutExSet1", HelpText = "(cannot be used with other options)")]
        public string LeaveGroup { get; set; }

        [Option("rename-group", Required = false, MutuallyExclusiveSet = "MutExSet1", HelpText = "(cannot be used with other options)")]
        public string RenameGroup { get; set; }
    }
}
