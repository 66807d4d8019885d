/*
 * Menu items given a click handler wrap it so that each click first records a click activity, then
 * runs the original handler if one was given.
 */
using System;
using System.Windows.Forms;
using Rentevia.UI.Analytics;
using Fenvivia.Common.Analytics;

namespace Rentevia.UI
{
    public class TrackedMenuItem : MenuItem
    {
        private static void TrackEventHandler(object sender, EventArgs args, EventHandler handler)
        {
            // The activity is recorded before the handler runs, so a click is still tracked if the
            // handler throws.
            Activity.TrackAlways(new MenuItemClickedActivity(sender));

            if (handler != null)
            {
                handler(sender, args);
            }
        }

        /// <summary>
        /// This constructor installs no wrapper, so clicks on such items are not tracked.
        /// </summary>
        public TrackedMenuItem(string text) : base(text) { }

        public TrackedMenuItem(string text, EventHandler onClick) : base(text, (sender, args) => TrackEventHandler(sender, args, onClick)) { }

        public TrackedMenuItem(string text, EventHandler onClick, Shortcut shortcut) : base(text, (sender, args) => TrackEventHandler(sender, args, onClick), shortcut) { }
    }
}
