/*
 * Three mutable flags for SSL handling that SSLHandleContext implements and can copy.
 */
namespace Rentevia.Core
{
    public interface ISSLHandleContext
    {
        #region Public Properties

        bool RunOffline { get; set; }

        bool UseCertificate { get; set; }

        bool SaveCertificatePermanently { get; set; }

        #endregion
    }
}
