/*
 * Lets a registration page signal when Next is enabled and report which navigation buttons it
 * shows.
 */
using System;

namespace Rentevia.UI.WPF.Views
{
    public interface IRegisterPage
    {
        event EventHandler<EnableNextButtonEventArgs> NextButtonEnabled;
        bool IsNextButtonVisible();
        bool IsFinishButtonVisible();
        bool IsBackButtonVisible();
    }
}
