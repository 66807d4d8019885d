/*
 * Defines the root of the command line: ten verbs, each with its own sub-options object, plus
 * top-level switches such as --show-plain, --strings and --custom-key, with loose values collected
 * in UntreatedArgs. Several top-level handlers cast their IOptions argument to this class and act
 * on the fields they read. LoggableOptions returns a JSON-cloned copy in which the password, file
 * and path fields it lists are replaced by a marker. GetUsage builds help text from the
 * attributes.
 */
using System.Collections.Generic;
using CommandLine;
using CommandLine.Text;
using Newtonsoft.Json;

namespace Rentevia.UI.WPF.CommandLine
{
    internal class Options : AbstractOptions
    {
        /// <summary>
        /// Verb names used in the VerbOption attributes below; these strings are what a user types
        /// to pick a verb.
        /// </summary>
        internal const string Login = "login";
        internal const string Location = "location";
        internal const string Group = "group";
        internal const string Account = "account";
        internal const string Advanced = "advanced";
        internal const string Encrypt = "encrypt";
        internal const string Decrypt = "decrypt";
        internal const string Permissions = "permissions";
        internal const string Info = "info";
        internal const string Fileoperation = "fileoperation";

        /// <summary>
        /// Every verb property gets an instance here, which LoggableOptions relies on when it reads
        /// each verb's Password without null checks.
        /// </summary>
        public Options()
        {
            LoginVerb = new LoginSubOptions();
            LocationVerb = new LocationSubOptions();
            GroupVerb = new GroupSubOptions();
            AccountVerb = new AccountSubOptions();
            AdvancedVerb = new AdvancedSubOptions();
            EncryptVerb = new EncryptSubOptions();
            DecryptVerb = new DecryptSubOptions();
            PermissionVerb = new PermissionSubOptions();
            InfoVerb = new InfoSubOptions();
            CommandVerb = new FileOperationsSubOptions();
        }

        [VerbOption(Login, HelpText = "For setting up the credential's login")]
        public LoginSubOptions LoginVerb { get; set; }

        [VerbOption(Location, HelpText = "Manages location related settings")]
        public LocationSubOptions LocationVerb { get; set; }

        [VerbOption(Group, HelpText = "Manages group related settings")]
        public GroupSubOptions GroupVerb { get; set; }

        [VerbOption(Account, HelpText = "For changes of user related settings")]
        public AccountSubOptions AccountVerb { get; set; }

        [VerbOption(Advanced, HelpText = "For changes of advanced settings")]
        public AdvancedSubOptions AdvancedVerb { get; set; }

        [VerbOption(Encrypt, HelpText = "To manually encrypt files.")]
        public EncryptSubOptions EncryptVerb { get; set; }

        [VerbOption(Decrypt, HelpText = "To manually decrypt files.")]
        public DecryptSubOptions DecryptVerb { get; set; }

        [VerbOption(Permissions, HelpText = "To manually share items.")]
        public PermissionSubOptions PermissionVerb { get; set; }

        [VerbOption(Info, HelpText = "To request general information.")]
        public InfoSubOptions InfoVerb { get; set; }

        [VerbOption(Fileoperation, HelpText = "To send general commands.")]
        public FileOperationsSubOptions CommandVerb { get; set; }

        [Option('d', "debug", Required = false)]
        public bool Debug { get; set; }

        [Option("import", Required = false, MutuallyExclusiveSet = "MutExSet1")]
        public bool Import { get; set; }

        /// <summary>
        /// ShowPlain, ShowEncrypted and OpenProviderLocation carry Base64-encoded UTF-8 paths that
        /// ShowPlainOptionsHandler decodes.
        /// </summary>
        [Option("show-plain", Required = false, MutuallyExclusiveSet = "MutExSet1")]
        public string ShowPlain { get; set; }

        [Option("show-encrypted", Required = false, MutuallyExclusiveSet = "MutExSet1")]
        public string ShowEncrypted { get; set; }

        [Option("show-drive", Required = false, MutuallyExclusiveSet = "MutExSet1")]
        public bool ShowDrive { get; set; }

        [Option("open-provider-location", Required = false, MutuallyExclusiveSet = "MutExSet1")]
        public string OpenProviderLocation { get; set; }

        [Option("add-enc-folder", Required = false, MutuallyExclusiveSet = "MutExSet1")]
        public string AddEncFolder { get; set; }

        /// <summary>
        /// CustomKeyOptionsHandler reads this together with CustomKeyPath and acts only when this
        /// flag is true.
        /// </summary>
        [Option('c', "custom-key", Required = false)]
        public bool CustomKey { get; set; }

        [Option('r', "random-path", Required = false, MutuallyExclusiveSet = "MutExSet1", HelpText = "To use an own key-file.")]
        public string CustomKeyPath { get; set; }

        /// <summary>
        /// Base64-encoded resource ids, or "all" as the first element;
        /// RequestedStringsOptionsHandler answers them and may overwrite this list.
        /// </summary>
        [OptionList("strings", Required = false, Separator = ',', MutuallyExclusiveSet = "MutExSet1")]
        public IList<string> RequestedStrings { get; set; }

        /// <summary>
        /// Collects the values that are not bound to any option.
        /// </summary>
        [ValueList(typeof(List<string>))]
        public IList<string> UntreatedArgs { get; set; }

        /// <summary>
        /// JsonIgnore keeps this getter out of serialization; without it, serializing this object
        /// inside the getter would call the getter again.
        /// </summary>
        [JsonIgnore]
        public Options LoggableOptions
        {
            get
            {
                // A JSON round trip yields a separate object, so masking leaves this instance
                // unchanged; JsonIgnore fields such as Password come back null and are set
                // explicitly below.
                var copy = JsonConvert.DeserializeObject<Options>(JsonConvert.SerializeObject(this));

                // Each masked value keeps only whether it was given: a non-null value becomes
                // "#replaced_not_null", and null stays null.
                copy.LoginVerb.Password = LoginVerb.Password != null
                    ? "#replaced_not_null"
                    : null;
                copy.LocationVerb.Password = LocationVerb.Password != null
                    ? "#replaced_not_null"
                    : null;
                copy.GroupVerb.Password = GroupVerb.Password != null
                    ? "#replaced_not_null"
                    : null;
                copy.AccountVerb.Password = AccountVerb.Password != null
                    ? "#replaced_not_null"
                    : null;
                copy.AdvancedVerb.Password = AdvancedVerb.Password != null
                    ? "#replaced_not_null"
                    : null;
                copy.DecryptVerb.Password = DecryptVerb.Password != null
                    ? "#replaced_not_null"
                    : null;
                copy.EncryptVerb.Password = EncryptVerb.Password != null
                    ? "#replaced_not_null"
                    : null;
                copy.AccountVerb.ChangePassword = AccountVerb.ChangePassword != null
                    ? "#replaced_not_null"
                    : null;
                copy.DecryptVerb.Files = DecryptVerb.Files != null
                    ? new[] { "#replaced_not_null" }
                    : null;
                copy.EncryptVerb.Files = EncryptVerb.Files != null
                    ? new[] { "#replaced_not_null" }
                    : null;
                copy.DecryptVerb.TargetPath = DecryptVerb.TargetPath != null
                    ? "#replaced_not_null"
                    : null;
                copy.EncryptVerb.TargetPath = EncryptVerb.TargetPath != null
                    ? "#replaced_not_null"
                    : null;
                copy.ShowPlain = ShowPlain != null
                    ? "#replaced_not_null"
                    : null;
                copy.AddEncFolder = AddEncFolder != null
                    ? "#replaced_not_null"
                    : null;
                
                // replace rest
                copy.UntreatedArgs = UntreatedArgs != null && copy.UntreatedArgs.Count > 0
                    ? new List<string> { "#replaced_not_null" }
                    : null;

                copy.CustomKey = CustomKey;
                copy.CustomKeyPath = CustomKeyPath != null ? "#replaced_not_null" : null;

                return copy;
            }
        }

        /// <summary>
        /// Marked HelpVerbOption so the library can request help text; AutoBuild builds it from
        /// this object's attributes for the given verb.
        /// </summary>
        [HelpVerbOption]
        public string GetUsage(string verb)
        {
            return HelpText.AutoBuild(this, verb);
        }
    }
}
