using System;

namespace Rentevia.UI.SecToolkit
{
    /// <summary>
    /// The result of a validation: handlers clear Valid and give the text to show; input is valid
    /// until a handler says otherwise.
    /// </summary>
    public class SecValidationEventArgs : EventArgs
    {
        public bool Valid = true;

        public string ValidationErrorText;
    }
}
