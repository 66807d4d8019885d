/*
 * Defines a Windows Forms menu item built from its display text, with a helper that records a
 * MenuItemClickedActivity for the sender and then calls the given handler if there is one.
 */
using System;
using System.Windows.Forms;
using Rentevia.UI.Analytics;

namespace Rentevia.UI
{
    public class TrackedTsMenuItem : ToolStripMenuItem
    {
        public TrackedTsMenuItem(string text) : base(text)
        {
        }

        private static void TrackAndInvoke(object sender, EventArgs e, EventHandler handler)
        {
            Fenvivia.Common.Analytics.Activity.TrackAlways(new MenuItemClickedActivity(sender));

            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
