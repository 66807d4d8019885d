/*
 * Login verb options: email, password and a save-credentials switch. All the other shown
 * sub-options classes inherit them.
 */
using CommandLine;
using Newtonsoft.Json;

namespace Rentevia.UI.WPF.CommandLine
{
    class LoginSubOptions : AbstractSubOptions
    {
        [Option('e', "email", Required = false)]
        public string Email { get; set; }

        /// <summary>
        /// JsonIgnore drops it from the JSON copy made by Options.LoggableOptions.
        /// </summary>
        [JsonIgnore]
        [Option('p', "password", Required = false)]
        public string Password { get; set; }

        [Option('s', "save-credentials", Required = false)]
        public bool SaveCredentials { get; set; }
    }
}
