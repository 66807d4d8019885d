/*
 * Builds navigation arguments that target the page named by AddMobileLocations, passing that name
 * to the base constructor.
 */
using Rentevia.UI.WPF.Views;

namespace Rentevia.UI.ViewModels
{
    public class AddProviderNavigationArgs : SecNavigationEventArgs
    {
        public AddProviderNavigationArgs(string newPage)
            : base(newPage)
        {
        }

        public static AddProviderNavigationArgs Create()
        {
            return new AddProviderNavigationArgs(AddMobileLocations);
        }
    }
}
