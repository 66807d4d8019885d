/*
 * Event data for a console control signal: the CtrlType received and a success flag, each read and
 * written through accessors and starting at its default value.
 */
using System;

public sealed class SignalEventArgs : EventArgs
{
    #region instance fields

    private bool _succeeded;
    private CtrlType _status;

    #endregion

    #region public instance methods

    public bool GetSucceeded()
    {
        return _succeeded;
    }

    public void SetSucceeded(bool succeeded)
    {
        _succeeded = succeeded;
    }

    public CtrlType GetStatus()
    {
        return _status;
    }

    public void SetStatus(CtrlType status)
    {
        _status = status;
    }

    #endregion
}
