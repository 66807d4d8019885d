/*
 * Keeps the MobileLocation it was built with. GetAll returns a new empty task list on each call,
 * Get returns null for any id, and Clear does nothing.
 */
using System.Collections.Generic;

namespace Rentevia.Core.Location
{
    public class MobileLocationItemCache
    {
        private MobileLocation mobileLocation;

        public MobileLocationItemCache(MobileLocation mobileLocation)
        {
            this.mobileLocation = mobileLocation;
        }

        public List<AbstractMobileLocationTask> GetAll()
        {
            var localBoxItems = new List<AbstractMobileLocationTask>();

            return localBoxItems;
        }

        public MobileLocationItem Get(string rootId)
        {
            return null;
        }

        public void Clear()
        {

        }
    }
}
