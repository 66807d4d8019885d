namespace Rentevia.UI.WPF.CommandLine.Commands.Abstract
{
    /// <summary>
    /// Options of a command that can list its settings (-l|--list).
    /// </summary>
    public interface IListableOptions : IOptions
    {
        bool List { get; set; }
    }
}
