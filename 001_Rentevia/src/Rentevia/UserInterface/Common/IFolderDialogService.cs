/*
 * Abstracts a folder picker that reports its result as a string through onOk.
 */
using System;
using Rentevia.Core;

namespace Rentevia.UserInterface.Common
{
    public interface IFolderDialogService
    {
        void ShowFolderBrowserDialog(string description, Action<string> onOk);
    }
}
