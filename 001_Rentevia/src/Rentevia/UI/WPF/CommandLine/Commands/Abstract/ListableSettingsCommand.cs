namespace Rentevia.UI.WPF.CommandLine.Commands.Abstract
{
    /// <summary>
    /// A settings command that lists its settings with -l|--list.
    /// </summary>
    public abstract class ListableSettingsCommand<T> : AbstractCommand<T> where T : IListableOptions, new()
    {
        protected ListableSettingsCommand()
        {
            HasOption("l|list", "lists the current settings", s => CommandOptions.List = true);
        }
    }
}
