namespace Rentevia.Core.Events
{
    using System;

    public class RefreshPollIntervalChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Public field carrying the interval that replaced the previous poll interval.
        /// </summary>
        public TimeSpan NewIntervall;

        public RefreshPollIntervalChangedEventArgs(TimeSpan newIntervall)
        {
            this.NewIntervall = newIntervall;
        }
    }
}
