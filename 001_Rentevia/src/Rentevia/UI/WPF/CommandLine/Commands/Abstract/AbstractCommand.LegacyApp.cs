namespace Rentevia.UI.WPF.CommandLine.Commands.Abstract
{
    public abstract partial class AbstractCommand<T>
    {
        /// <summary>
        /// The running program, for the commands that show its windows or ask its state.
        /// </summary>
        protected LegacyRenteviaApp LegacyApp => App.LegacyRenteviaApp;
    }
}
