/*
 * A menu item that records a click activity and then runs the caller's click handler. Constructors
 * taking onClick wrap it in a lambda routed through TrackEventHandler.
 */
using System;
using Rentevia.UI.Analytics;
using Fenvivia.Common.Analytics;
using System.Windows.Forms;

namespace Rentevia.UI
{
    /// <summary>
    /// Represents click-event-tracked ToolStrip menu item.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.ToolStripMenuItem" />
    public class TrackedTSMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// Tracking happens before the handler runs, and still happens when handler is null.
        /// </summary>
        private static void TrackEventHandler(object sender, EventArgs args, EventHandler handler)
        {
            Activity.TrackAlways(new MenuItemClickedActivity(sender));
            handler?.Invoke(sender, args);
        }

        /// <summary>
        /// No click handler is attached here, so this class tracks no clicks for this item.
        /// </summary>
        public TrackedTSMenuItem(string text) : base(text)
        {
        }

        /// <summary>
        /// The lambda captures onClick, so tracking wraps every click.
        /// </summary>
        public TrackedTSMenuItem(string text, EventHandler onClick) : base(text, null, (sender, args) => TrackEventHandler(sender, args, onClick))
        {
        }

        public TrackedTSMenuItem(string text, EventHandler onClick, Keys shortcutKeys) : base(text, null, (sender, args) => TrackEventHandler(sender, args, onClick), shortcutKeys)
        {
        }
    }
}
