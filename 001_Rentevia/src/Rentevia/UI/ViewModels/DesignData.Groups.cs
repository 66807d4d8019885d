using Rentevia.Core.KeyServer.Json;
using Rentevia.Core.UserManagement.Domain;

namespace Rentevia.UI.ViewModels
{
    public static partial class DesignData
    {
        public static RegularGroupViewModel ManagementGroup => new RegularGroupViewModel(new RegularGroup(new KeyServerGroup { Name = "Management" }, null));

        public static RegularGroupViewModel DevelopmentGroup => new RegularGroupViewModel(new RegularGroup(new KeyServerGroup { Name = "Development" }, null));
    }
}
