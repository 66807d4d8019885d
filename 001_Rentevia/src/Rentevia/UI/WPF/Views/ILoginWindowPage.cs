/*
 * Login-window pages that receive navigation, can go back, and signal changes in back-visibility.
 */
using Rentevia.UI.WPF.Views.Interfaces;
using Fenvivia.Common;
using System;

namespace Rentevia.UI.WPF.Views
{
    public interface ILoginWindowPage : INavigationReciever
    {
        event EventHandler<EventArgs> BackVisibleChanged; 
        void Back();
        bool IsBackVisible();
    }
}
