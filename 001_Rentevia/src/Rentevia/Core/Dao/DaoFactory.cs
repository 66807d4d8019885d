/*
 * Hands out one MobileLocationDao per factory, created on first access; separate factories create
 * separate instances.
 */
using Rentevia.Core.Location;

namespace Rentevia.Core.Dao
{
  public class DaoFactory
  {
    #region Fields

    /// <summary>
    /// Stays null until the property first reads it.
    /// </summary>
    private MobileLocationDao mobileLocationDao;

    #endregion Fields

    #region Constructors

    public DaoFactory()
    {
    }

    #endregion Constructors

    #region Properties

    public MobileLocationDao MobileLocationDao
    {
      get
      {
        return mobileLocationDao ?? (mobileLocationDao = new MobileLocationDao());
      }
    }

    #endregion Properties
  }
}
