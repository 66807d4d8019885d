/*
 * Extends the root options with -q/--quit and gives LoggableOptions a masked copy of the derived
 * type. The base getter returns a plain Options, so this getter copies the masked verbs and fields
 * onto a new SecondInstanceOptions and adds QuitOption. Properties not assigned there keep a new
 * instance's defaults.
 */
using CommandLine;
using Newtonsoft.Json;

namespace Rentevia.UI.WPF.CommandLine
{
    class SecondInstanceOptions : Options
    {
        /// <summary>
        /// Declared with new, so a caller holding an Options reference gets the base getter instead
        /// of this one.
        /// </summary>
        [JsonIgnore]
        public new SecondInstanceOptions LoggableOptions
        {
            get
            {
                var copy = new SecondInstanceOptions();
                var loggableOptions = base.LoggableOptions;

                copy.LoginVerb = loggableOptions.LoginVerb;
                copy.LocationVerb = loggableOptions.LocationVerb;
                copy.GroupVerb = loggableOptions.GroupVerb;
                copy.AccountVerb = loggableOptions.AccountVerb;
                copy.AdvancedVerb = loggableOptions.AdvancedVerb;
                copy.EncryptVerb = loggableOptions.EncryptVerb;
                copy.DecryptVerb = loggableOptions.DecryptVerb;
                copy.PermissionVerb = loggableOptions.PermissionVerb;
                copy.InfoVerb = loggableOptions.InfoVerb;
                copy.CommandVerb = loggableOptions.CommandVerb;
                copy.Debug = loggableOptions.Debug;
                copy.Import = loggableOptions.Import;
                copy.ShowPlain = loggableOptions.ShowPlain;
                copy.AddEncFolder = loggableOptions.AddEncFolder;
                copy.CustomKey = loggableOptions.CustomKey;
                copy.RequestedStrings = loggableOptions.RequestedStrings;
                copy.UntreatedArgs = loggableOptions.UntreatedArgs;
                // Taken from this object, because the base copy is deserialized as Options and has
                // no QuitOption.
                copy.QuitOption = QuitOption;

                return copy;
            }
        }

        [Option('q', "quit", HelpText = "Terminates Rentevia.", Required = false)]
        public bool QuitOption { get; set; }
    }
}
