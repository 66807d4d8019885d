/*
 * Carries a dialog's results back to its caller. These are either two text rows with their
 * SecureString counterparts, or a selected item. The check box state is included in both cases.
 */
using System.Security;

namespace Rentevia.UserInterface.Common
{
    public class DialogParams
    {
        /// <summary>
        /// This constructor leaves SelectedItem null.
        /// </summary>
        public DialogParams(string firstRowInputString, string secondRowInputString, SecureString firstRowInputSecureString, SecureString secondRowInputSecureString, bool checkBoxIsChecked)
        {
            FirstRowInputString = firstRowInputString;
            SecondRowInputString = secondRowInputString;
            FirstRowInputSecureString = firstRowInputSecureString;
            SecondRowInputSecureString = secondRowInputSecureString;
            CheckBoxIsChecked = checkBoxIsChecked;
        }

        /// <summary>
        /// This constructor leaves all text and SecureString properties null.
        /// </summary>
        public DialogParams(object selectedItem, bool checkBoxIsChecked)
        {
            SelectedItem = selectedItem;
            CheckBoxIsChecked = checkBoxIsChecked;
        }

        public string FirstRowInputString { get; set; }
        public string SecondRowInputString { get; set; }
        public SecureString FirstRowInputSecureString { get; set; }
        public SecureString SecondRowInputSecureString { get; set; }
        public bool CheckBoxIsChecked { get; set; }
        public object SelectedItem { get; set; }
    }
}
