/*
 * Lazily creates one MobileLocationDao per factory instance on the first property read and returns
 * that same instance afterwards.
 */
using Rentevia.Core.Location;

namespace Rentevia.Core.Dao
{
    public class DaoFactory
    {
        public DaoFactory()
        {
        }

        private MobileLocationDao _mobileLocationDao;
        public MobileLocationDao MobileLocationDao { get { return _mobileLocationDao ?? (_mobileLocationDao = new MobileLocationDao()); } }
    }
}
