/*
 * Runs a stopwatch that adds one second per one-second timer tick and shows the total in a
 * read-only time span editor. The start button starts the timer, OK stops it, and Reset zeroes the
 * total and stops. EditValue exposes the total as decimal hours, and setting it seeds the count.
 */
using System;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace GALVONIX.Controls
{
    public partial class StopwatchControl : XtraUserControl, Editing.IEditValueHolder
    {
        private Timer timer = new Timer();
        private TimeSpan timeSpan;

        public object EditValue
        {
            // The field's value is the timed span in hours, so timing goes on from the value given.
            get { return (decimal)timeSpan.TotalHours; }
            // Example: a value of 1.5 becomes 1:30:00, shown at once.
            set { timeSpan = TimeSpan.FromHours(Convert.ToDouble(value)); timeSpanEditTimer.TimeSpan = timeSpan; }
        }

        public StopwatchControl()
        {
            InitializeComponent();
            timer.Interval = 1000;
            timer.Tick += Timer_Tick;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Time is counted from ticks, not read from a clock.
            timeSpan = timeSpan.Add(TimeSpan.FromSeconds(1));
            timeSpanEditTimer.TimeSpan = timeSpan;
        }

        private void ButtonStartStop_Click(object sender, EventArgs e)
        {
            // This handler only starts; stopping is done by OK or Reset.
            timer.Start();
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            timer.Stop();
        }

        private void ButtonReset_Click(object sender, EventArgs e)
        {
            timeSpanEditTimer.TimeSpan = new TimeSpan();

            timeSpan = new TimeSpan();
            timer.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The timer is not in components, so it is disposed here.
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
