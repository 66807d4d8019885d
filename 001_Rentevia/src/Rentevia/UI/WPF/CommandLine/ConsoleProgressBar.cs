/*
 * Draws a one-line text progress bar on a TextWriter, standard output by default, and rewrites
 * only the changed tail of the line with backspaces. Report stores a clamped value and message
 * under a lock. Drawing happens either at once on each Report or, with useTimer, from a one-shot
 * timer that re-arms itself after each draw, roughly every 0.125 seconds. Dispose stops further
 * drawing, ends the line and releases the timer.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace Rentevia.UI.WPF.CommandLine
{
    public class ConsoleProgressBar : IDisposable, IProgress<ProgressReport>
    {
        private readonly bool handleUpdateByTimer;
        private readonly TextWriter console;
        private readonly TimeSpan updateTimeout = TimeSpan.FromSeconds(0.125);
        private readonly Timer updateTimer;
        private readonly object lockObject = new object();

        /// <summary>
        /// The last reported value and message; they are written in Report and read in Update,
        /// always under lockObject.
        /// </summary>
        private ProgressReport report;
        private bool isDisposed;
        private int currentTick;
        /// <summary>
        /// The text currently on screen; ChangeText compares against it to find how much can stay.
        /// </summary>
        private string previousMessage = string.Empty;

        public ConsoleProgressBar(TextWriter console = null, bool useTimer = false)
        {
            this.handleUpdateByTimer = useTimer;
            this.console = console ?? System.Console.Out;

            // A Timer built without a due time does not fire, so here the first draw is only
            // scheduled: Update() arms the timer, and its callback draws and re-arms it.
            if (useTimer)
            {
                this.updateTimer = new Timer(this.Update);
                this.Update();
            }
        }

        ~ConsoleProgressBar()
        {
            if (!this.isDisposed)
            {
                this.Dispose();
                this.isDisposed = true;
            }
        }

        public void Report(ProgressReport report)
        {
            lock (this.lockObject)
            {
                // Value is clamped to 0..1, so the bar always gets 0 to 10 markers; 1.7 becomes 1
                // and -0.2 becomes 0.
                this.report.Value = Math.Max(0, Math.Min(1, report.Value));
                this.report.Message = report.Message;
            }

            // Without a timer, every report redraws immediately on the calling thread.
            if (!this.handleUpdateByTimer)
            {
                this.Update(null);
            }
        }

        private void Update(object o)
        {
            lock (this.lockObject)
            {
                // The check is made under the lock so that a timer callback arriving after Dispose
                // draws nothing after the closing newline.
                if (this.isDisposed)
                {
                    return;
                }

                // Example: a Value of 0.37 gives 3 '#', 7 '-' and 37%, so the first draw reads
                // "[###-------] 37% | msg". The spinner character then steps through | / - \ on
                // each draw.
                int markersCount = (int)(this.report.Value * 10);
                int percentage = (int)(this.report.Value * 100);

                string text = string.Format("[{0}{1}] {2}% {3} {4}", new string('#', markersCount), new string('-', 10 - markersCount), percentage, "|/-\\"[this.currentTick++ % 4], this.report.Message);

                this.ChangeText(text);
                this.Update();
            }
        }

        private void ChangeText(string text)
        {
            // Writes only the difference from the previous text: it backspaces to the end of the
            // common prefix, writes the new tail, then overwrites any leftover characters of a
            // longer previous text with spaces and steps back. Example: going from "abcdef" to
            // "abX", the prefix is 2, so it writes 4 backspaces, "X", 3 spaces and 3 backspaces,
            // leaving the cursor right after "abX".
            int commonPrefixLength = 0;

            // calculate common prefix length
            int minimumLength = Math.Min(this.previousMessage.Length, text.Length);
            while (commonPrefixLength < minimumLength && text[commonPrefixLength] == this.previousMessage[commonPrefixLength])
            {
                commonPrefixLength++;
            }

            // use backspace to remove the rest of the previous text
            StringBuilder outputBuilder = new StringBuilder();

            outputBuilder.Append('\b', this.previousMessage.Length - commonPrefixLength);

            outputBuilder.Append(text.Substring(commonPrefixLength));

            // overwrite the rest with spaces and apply backspaces to return to the right position
            int overlapCount = this.previousMessage.Length - text.Length;
            if (overlapCount > 0)
            {
                outputBuilder.Append(' ', overlapCount);
                outputBuilder.Append('\b', overlapCount);
            }

            this.console.Write(outputBuilder);

            this.previousMessage = text;
        }

        private void Update()
        {
            if (this.handleUpdateByTimer)
            {
                // A period of -1 ms makes the timer fire only once, after updateTimeout.
                // Update(object) calls this again after each draw, so the next draw is scheduled
                // only once the current one has been written.
                this.updateTimer.Change(this.updateTimeout, TimeSpan.FromMilliseconds(-1));
            }
        }

        public void Dispose()
        {
            lock (this.lockObject)
            {
                // Setting isDisposed first, under the lock, stops any later Update from drawing.
                this.isDisposed = true;

                // The closing newline goes through ChangeText, so it first backspaces over the
                // part of the old text that differs from it and previousMessage stays in step.
                this.ChangeText(Environment.NewLine);

                if (this.handleUpdateByTimer)
                {
                    this.updateTimer.Dispose();
                }
            }
        }
    }
}
