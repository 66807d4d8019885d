/*
 * An ApiException for a not-modified resource; it overrides nothing, so Message is the inherited
 * one.
 */
namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception resource not modified..
    /// </summary>
    public class ResourceNotModifedException : ApiException
    {
        #region ResourceNotModifedException ()
        public ResourceNotModifedException() : base()
        {
        }
        #endregion
    }
}
