/*
 * Plain mutable holder for the three SSL-handling flags, which default to false as bool fields.
 * Each property reads and writes its own private backing field with no validation or change
 * notification. CreateCopy builds a new instance from any ISSLHandleContext, giving callers a
 * detached snapshot they can change without affecting the source.
 */
using System.Diagnostics;
using Rentevia.Core.Annotations;

namespace Rentevia.Core
{
    public class SSLHandleContext : ISSLHandleContext
    {
        #region Fields

        /// <summary>
        /// Hidden from the debugger so variable views show only the public properties, not each
        /// value twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool runOffline;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool useCertificate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool saveCertificatePermanently;

        #endregion

        #region Public Properties

        public bool RunOffline
        {
            get
            {
                return this.runOffline;
            }
            set
            {
                this.runOffline = value;
            }
        }

        public bool UseCertificate
        {
            get
            {
                return this.useCertificate;
            }
            set
            {
                this.useCertificate = value;
            }
        }

        public bool SaveCertificatePermanently
        {
            get
            {
                return this.saveCertificatePermanently;
            }
            set
            {
                this.saveCertificatePermanently = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies the three flags one by one into a new object, so later edits to either side stay
        /// separate; with RunOffline true and the other two false, the copy reads the same until
        /// changed. A null argument throws NullReferenceException on the first property read.
        /// </summary>
        [NotNull]
        public static SSLHandleContext CreateCopy(ISSLHandleContext contextToCopy)
        {
            var copy = new SSLHandleContext()
            {
                RunOffline = contextToCopy.RunOffline,
                UseCertificate = contextToCopy.UseCertificate,
                SaveCertificatePermanently = contextToCopy.SaveCertificatePermanently
            };

            return copy;
        }

        #endregion
    }
}
