/*
 * Creates an AppProtectionViewModel and calls RegisterOperationHandler in the constructor. The
 * property raises no change notification, so only the constructor's assignment reaches bindings.
 */
using Rentevia.Core;
using Fenvivia.Common.Helpers;
using Rentevia.Desktop.Locations;

namespace Rentevia.UI.ViewModels
{
	public class StartUpWindowViewModel : ComposedRenteviaBaseViewModel
	{
		public StartUpWindowViewModel()
		{
			AppProtectionViewModel = new AppProtectionViewModel();

			RegisterOperationHandler();
		}

		private AppProtectionViewModel _appProtectionViewModel;
		public AppProtectionViewModel AppProtectionViewModel
		{
			get { return _appProtectionViewModel; }
			private set { _appProtectionViewModel = value; }
		}
	}
}
