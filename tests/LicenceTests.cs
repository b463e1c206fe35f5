/*
 * Exercises the licence layer with no licence present: the shared manager reports no activation
 * and no valid expiry date, and the activation dialog refuses a key and can be closed.
 * ShowActivationDialog runs each scenario inside a modal dialog, drives its controls from the
 * Shown event, and keeps a timer that closes the form if the scenario does not, so a stuck
 * scenario fails on timedOut instead of blocking the run.
 */
using System;
using System.Windows.Forms;
using EllaRen;
using GALVONIX.Lic;
using QlmLicenseLib;
using Xunit;

namespace GALVONIX.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void LicenceManagerSaysNotActivatedAndNoValidExpiryDate()
        {
            var manager = QLicenseManager.GetInstance;
            // The shared instance is initialised and its expiry refreshed before any query, so the
            // assertions read its current state.
            manager.Initialize(null);
            manager.RefreshExpiryDate();

            Assert.False(manager.IsLicenseActivated());
            Assert.False(manager.IsLicenseExpirationDateValid);
            Assert.Equal(ELicenseStatus.lsNotActivated, new QLicenseManager().GetLicenseData().UserLicenceType);
        }

        [Fact]
        public void ActivationAttemptIsRefusedAndSaidSo()
        {
            string said = null;
            bool timedOut = ShowActivationDialog((form, control) =>
            {
                // Controls are looked up by name under form.Controls[0], the first top-level child
                // of the dialog.
                control.Controls["keyTextBox"].Text = "ABCDE-FGHIJ-KLMNO";
                ((Button)control.Controls["activateButton"]).PerformClick();
                said = control.Controls["resultLabel"].Text;
                form.Close();
            });

            Assert.False(timedOut);
            // The result label must show exactly the text in LicenseServer.Refusal.
            Assert.Equal(LicenseServer.Refusal, said);
            // Re-initialising the shared manager re-reads the licence, so this checks that the
            // refused attempt left it not activated.
            QLicenseManager.GetInstance.Initialize(null);
            Assert.False(QLicenseManager.GetInstance.IsLicenseActivated());
        }

        [Fact]
        public void QlmCloseClosesTheDialog()
        {
            bool timedOut = ShowActivationDialog((form, control) =>
                ((Button)control.Controls["closeButton"]).PerformClick());

            Assert.False(timedOut);
        }

        // Shows the dialog, runs the action once it is shown; a watchdog closes it after 10 s.
        static bool ShowActivationDialog(Action<Form, Control> action)
        {
            bool timedOut = false;
            using (var form = new ActivationForm())
            using (var watchdog = new Timer { Interval = 10000 })
            {
                // The flag is set before Close so the caller can tell a watchdog close from one
                // the action made, and Stop keeps the timer from ticking again.
                watchdog.Tick += delegate { timedOut = true; watchdog.Stop(); form.Close(); };
                form.Shown += delegate
                {
                    // The 10000 ms count starts only once the dialog is on screen.
                    watchdog.Start();
                    action(form, form.Controls[0]);
                };
                // ShowDialog runs its own message loop until the action or the watchdog closes the
                // form, and that loop is what lets the timer tick.
                form.ShowDialog();
            }
            return timedOut;
        }
    }
}
