using System.Diagnostics;

namespace Rentevia.Common.Tracing
{
    /// <summary>
    /// Process-wide trace switch and the shared "Rentevia" source. Enabled starts false, so scopes
    /// trace nothing until it is set.
    /// </summary>
    public static class TraceConfig
    {
        private static TraceSource traceSource;

        private static bool enabled;

        static TraceConfig()
        {
            Default = new TraceSource(@"Rentevia");
        }

        public static TraceSource Default
        {
            get
            {
                return TraceConfig.traceSource;
            }
            set
            {
                TraceConfig.traceSource = value;
            }
        }

        public static bool Enabled
        {
            get
            {
                return TraceConfig.enabled;
            }
            set
            {
                TraceConfig.enabled = value;
            }
        }
    }
}
