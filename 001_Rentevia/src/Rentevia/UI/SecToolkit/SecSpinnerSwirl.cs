/*
 * Declares a templated control with no members of its own, whose look comes from the default style
 * keyed to this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Rentevia.UI.SecToolkit
{
    public class SecSpinnerSwirl : Control
    {
        static SecSpinnerSwirl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SecSpinnerSwirl), new FrameworkPropertyMetadata(typeof(SecSpinnerSwirl)));
        }
    }
}
