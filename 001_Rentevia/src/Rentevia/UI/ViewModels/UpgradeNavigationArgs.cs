/*
 * Navigation arguments for the upgrade page, built only through Create, carrying the user, a
 * campaign, a discount and a completion action. The base receives the page name "Upgrade", and
 * only CompletionHandler can be changed after construction.
 */
using System;
using Rentevia.Core.Annotations;
using Rentevia.Core.InAppPurchase;
using KeyServerUser = Rentevia.Core.KeyServerUser;

namespace Rentevia.UI.ViewModels
{
    public class UpgradeNavigationArgs : SecNavigationEventArgs
    {
        public string Campaign { get; private set; }
        public KeyServerUser User { get; private set; }
        public Discount Discount { get; private set; }
        public Action CompletionHandler { get; set; }

        private UpgradeNavigationArgs(KeyServerUser user, string campaign, Discount discount, Action completionHandler) : base("Upgrade")
        { 
            User = user;
            Campaign = campaign;
            Discount = discount;
            CompletionHandler = completionHandler;
        }
        
        public static UpgradeNavigationArgs Create(KeyServerUser user, string campaign, Discount discount, Action completionHandler)
        {
            return new UpgradeNavigationArgs(user, campaign, discount, completionHandler);
        }
    }
}
