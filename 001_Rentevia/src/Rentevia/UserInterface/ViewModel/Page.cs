// ReSharper disable once CheckNamespace
namespace Rentevia.UserInterface.ViewModel
{
    /// <summary>
    /// Names each page the view model can show, with implicit values counting up from 0 in
    /// declaration order.
    /// </summary>
    public enum Page
    {
        /// <summary>
        /// Being 0, LoginOnline is the value an unassigned Page holds.
        /// </summary>
        LoginOnline,
        UserDetailsOnline,
        UserDetailsOffline,
        PasswordWarning,
        OfflineWarning,
        CreatingUser,
        Congratulations,
        KeyFileWarning,
        CustomKeys,
        KeyFileBrowser,
        UserDetailsOfflineConfirmation,
        ChoosePlan,
        PlanPurchase,
        Tour,
    }
}
