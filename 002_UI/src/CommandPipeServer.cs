/*
 * Pipe server that lets the launched GUI process push text back to the waiting console operation:
 * each request is decoded and handed to the runner's HandleOutputLine.
 */
using System;
using Rentevia.UI.WPF.Messaging;
using Fenvivia.Common.Logging;

public sealed class CommandPipeServer : AbstractPipeServer
{
    #region instance fields

    private readonly ConsoleOperation _guiRunner;

    #endregion

    #region constructors

    public CommandPipeServer(string signal, ConsoleOperation guiRunner) : base(signal, 1)
    {
        _guiRunner = guiRunner;
    }

    #endregion

    #region protected instance methods

    protected override IntPtr GetAnswerToRequest(IntPtr request)
    {
        // The request is read as a null-terminated UTF-16 string, and null or empty text is not
        // forwarded.
        var arguments = System.Runtime.InteropServices.Marshal.PtrToStringUni(request);
        try
        {
            if (arguments?.Length > 0)
                _guiRunner.HandleOutputLine(arguments);
        }
        catch (Exception e)
        {
            Log.CLI.Error(Texts.WrongArgumentSignalFromGui, (arguments, e));
        }

        // Handling errors are logged and never returned, so the sender always gets the OK answer.
        return MessengerDll.pipe_allocCopy(MessengerDll.PipeAnswerOk);
    }

    #endregion
}
