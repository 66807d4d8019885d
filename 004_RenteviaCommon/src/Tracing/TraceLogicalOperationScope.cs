/*
 * Traces a start event naming the class and operation when constructed and a stop event when
 * disposed, through the shared TraceConfig.Default source, so wrapping code in a using block
 * brackets it with both events. Nothing is traced while TraceConfig.Enabled is false.
 */
using System;
using System.Diagnostics;

namespace Rentevia.Common.Tracing
{
    public class TraceLogicalOperationScope : IDisposable
    {
        private string operation;

        private string className;

        public TraceLogicalOperationScope(String className, String operation)
        {
            // If tracing is off here, ClassName and Operation stay null for the scope's whole
            // life.
            if (!TraceConfig.Enabled)
                return;

            ClassName = className;
            Operation = operation;

            TraceConfig.Default.TraceEvent(TraceEventType.Start, 0, "Enter {0}.{1}.", ClassName, Operation);
        }

        public void Dispose()
        {
            // Enabled is read again at disposal, so whether a stop event is written depends on the
            // switch then, not at construction.
            if (!TraceConfig.Enabled)
                return;

            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!TraceConfig.Enabled)
                return;

            if (disposing)
            {
                // The Stop event type pairs this entry with the Start event written by the
                // constructor.
                TraceConfig.Default.TraceEvent(TraceEventType.Stop, 0, "Enter {0}.{1}.", ClassName, Operation);
            }
        }

        protected string Operation
        {
            get
            {
                return this.operation;
            }
            set
            {
                this.operation = value;
            }
        }

        protected string ClassName
        {
            get
            {
                return this.className;
            }
            set
            {
                this.className = value;
            }
        }
    }
}
