/*
 * Pipe client to the GUI pipe, created on the first GetInstance call and reused by every later
 * call in the process.
 */
using Rentevia.UI.WPF.Messaging;

public sealed class SingletonPipeClient : PipeClient
{
    #region static fields

    private static SingletonPipeClient _instance;

    #endregion

    #region constructors

    private SingletonPipeClient() : base(MessengerDll.PipeGui) { }

    #endregion

    #region public instance methods

    public static SingletonPipeClient GetInstance() => _instance ?? (_instance = new SingletonPipeClient());

    #endregion
}
