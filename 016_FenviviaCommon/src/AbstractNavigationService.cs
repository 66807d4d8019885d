/*
 * Contract for page navigation; SecNavigationService forwards each of its static calls to a
 * subclass of this.
 */
namespace Fenvivia.Common
{
    public abstract class AbstractNavigationService
    {
        #region Public Methods

        public abstract string GetLastPage();

        public abstract void NavigateTo(string page);

        public abstract void NavigateTo(string page, params string[] args);

        #endregion
    }
}
