/*
 * Navigation arguments that carry a list of virtual paths. The constructor is private, so
 * instances come from Create, which sets the view-model key to the string "AccessDeniedViewModel"
 * through nameof.
 */
using System.Collections.Generic;

namespace Rentevia.UI.ViewModels
{
    public class AccessDeniedNavigationArgs : SecNavigationEventArgs
    {
        private List<string> _virtualPaths;

        private AccessDeniedNavigationArgs(string viewModelKey, List<string> virtualPaths) : base(viewModelKey)
        {
            this.VirtualPaths = virtualPaths;
        }

        public static AccessDeniedNavigationArgs Create(List<string> virtualPaths)
        {
            return new AccessDeniedNavigationArgs(nameof(AccessDeniedViewModel), virtualPaths);
        }

        public List<string> VirtualPaths
        {
            get { return _virtualPaths; }
            set { _virtualPaths = value; }
        }
    }
}
