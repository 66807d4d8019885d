namespace Rentevia.UI.WPF.CommandLine.Commands.Abstract
{
    /// <summary>
    /// Interface for options. This interface is used as generic type name for the
    /// options class and to indentify the option classes by type in the
    /// command line parser.
    /// </summary>
    public interface IOptions
    {
    }
}
