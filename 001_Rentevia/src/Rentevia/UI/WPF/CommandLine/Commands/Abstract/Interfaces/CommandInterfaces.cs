namespace Rentevia.UI.WPF.CommandLine.Commands.Abstract.Interfaces
{
    /// <summary>
    /// A command whose command line is written to the log, its sensitive arguments masked.
    /// </summary>
    public interface ILoggableCommand
    {
        string[] SensitiveArguments { get; }
    }

    /// <summary>
    /// A command that works on the session of the signed-in user.
    /// </summary>
    public interface ISessionCommand
    {
    }

    /// <summary>
    /// A command that may run as soon as Rentevia is initialized, before a user is available.
    /// </summary>
    public interface IBcInitializedCommand
    {
    }

    /// <summary>
    /// A command that needs the user to be available.
    /// </summary>
    public interface IBcUserAvailableCommand
    {
    }
}
