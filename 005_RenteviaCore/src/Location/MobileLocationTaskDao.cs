/*
 * Offers GetAll and Clear per MobileLocation. GetAll ignores the location and returns a new empty
 * list on each call, and Clear does nothing.
 */
using System.Collections.Generic;

namespace Rentevia.Core.Location
{
    public class MobileLocationTaskDao
    {
        public MobileLocationTaskDao()
        {
        }


        public List<AbstractMobileLocationTask> GetAll(MobileLocation mobileLocation)
        {
            var localBoxTasks = new List<AbstractMobileLocationTask>();

            return localBoxTasks;
        }

        public void Clear(MobileLocation mobileLocation)
        {
        }
    }   
}
