/*
 * Permission sub-command options, declaring nothing beyond what FilesSubOptions provides.
 */
using CommandLine;

namespace Rentevia.UI.WPF.CommandLine
{
    class PermissionSubOptions : FilesSubOptions
    {
    }
}
