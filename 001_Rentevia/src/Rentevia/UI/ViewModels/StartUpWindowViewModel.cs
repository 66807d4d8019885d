using Rentevia.Core;
using Fenvivia.Client.Protocol;
using Fenvivia.Common.Exceptions;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Providers;
using Fenvivia.Common.Workers;
using Rentevia.Desktop.Locations;
using Fenvivia.Common.Sessions;
using Rentevia.Desktop.Locations.Fuse.Mac;
using Services;
using Fenvivia.Client.Systems;

namespace Rentevia.UI.ViewModels
{
	public class StartUpWindowViewModel : ComposedRenteviaBaseViewModel
	{
		public StartUpWindowViewModel()
		{
			// The protection model is created before the handlers are registered so it already
			// exists once operations are handled.
			AppProtectionViewModel = new AppProtectionViewModel();

			RegisterOperationHandler();
		}

		private AppProtectionViewModel _appProtectionViewModel;
		/// <summary>
		/// Set only here in the constructor, so it raises no change notification.
		/// </summary>
		public AppProtectionViewModel AppProtectionViewModel
		{
			get { return _appProtectionViewModel; }
			private set { _appProtectionViewModel = value; }
		}
	}
}
