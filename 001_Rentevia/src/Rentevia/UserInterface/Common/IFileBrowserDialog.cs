/*
 * Abstracts file open and file create dialogs, passing the chosen string to onOk, while onAbort is
 * optional.
 */
using System;

namespace Rentevia.UserInterface.Common
{
    public interface IFileBrowserDialog
    {
        void ShowFileOpenDialog(string filter, Action<string> onOk, Action onAbort = null);

        void ShowFileCreateDialog(string filter, Action<string> onOk, Action onAbort = null);
    }
}
