/*
 * Carries the text being validated to ValidateText handlers, and then on to the validation host.
 */
using System.Windows;

namespace Rentevia.UI.SecToolkit
{
    public class SecTextBoxValidationEventArgs : SecValidationEventArgs
    {
        public string Text;

        public SecTextBoxValidationEventArgs(string text)
        {
            Text = text;
        }

    }
}
