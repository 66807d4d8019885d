/*
 * Names the states of an update check, from checking through downloading and installing.
 */
#region Usings


#endregion

namespace Rentevia.UserInterface.ViewModel
{
    public enum UpdateCheck
    {
        Checking,
        UpdateFound,
        UpToDate,
        Downloading,
        Installing
    }
}
