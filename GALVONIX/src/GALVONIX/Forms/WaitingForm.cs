/*
 * Load builds the status client from GlobalConfig and starts a timer that fires every three
 * seconds. Each tick stores the latest broadcast for Username in broadcastItem, and Taken reads
 * only that stored answer. Once Taken is true, the timer stops and the label names the colleague.
 * On closing without a take, the broadcast is fetched again and sent back with IsCleared set.
 * Username and GlobalConfig must be set before the form is shown, because Load reads GlobalConfig
 * at once.
 */
using ApiClients;
using DevExpress.XtraEditors;
using GALVONIX.DataStruct;
using System;
using System.Windows.Forms;

namespace GALVONIX.Forms
{
    /// <summary>
    /// Shown after a broadcast is sent: it asks the status service every few seconds for the
    /// latest broadcast of Username until a colleague has taken it, and then names the colleague.
    /// Closed before that, it clears the broadcast so that it is offered to nobody.
    /// </summary>
    public class WaitingForm : XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer broadcastCheckTimer;
        private Label lblWaiting;
        private SimpleButton btnClose;
        private StatusApiClient webAPIClient = null;
        /// <summary>
        /// Holds the last successful answer. It stays null until a tick succeeds, and a failed tick
        /// keeps the previous answer.
        /// </summary>
        private BroadcastItem broadcastItem;

        public string Username { get; set; }
        public GlobalConfig.ConfigurationItem GlobalConfig { get; set; }

        public WaitingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// False while no answer has arrived or while TakenByUsername is null or empty.
        /// </summary>
        private bool Taken => this.broadcastItem != null && !string.IsNullOrEmpty(this.broadcastItem.TakenByUsername);

        private void WaitingForm_Load(object sender, EventArgs e)
        {
            // The timer starts only after the client exists, so no tick can use a null client. The
            // first check comes three seconds after Load.
            webAPIClient = new StatusApiClient(this.GlobalConfig.TicketWebAPIPasscode, this.GlobalConfig.TicketWebAPIURL);
            this.broadcastCheckTimer.Start();
        }

        private void BroadcastCheckTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // A failed check is swallowed so the timer keeps asking.
                this.broadcastItem = webAPIClient.GetBroadcastItem(this.Username);
            }
            catch
            {
            }
            // Runs even when the fetch failed, and then tests the previous answer.
            if (Taken)
            {
                // Stopping here keeps later ticks from running further queries.
                this.broadcastCheckTimer.Stop();
                this.lblWaiting.Text = this.broadcastItem.TakenByUsername + " has taken the broadcast.";
                // Only the text changes. The button still closes with DialogResult.Cancel, but
                // closing now skips the clearing, because Taken is true.
                this.btnClose.Text = "OK";
            }
        }

        private void WaitingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.broadcastCheckTimer.Stop();
            if (Taken)
            {
                return;
            }
            try
            {
                // Nobody took it: the broadcast is marked cleared so colleagues are no longer
                // offered it.
                BroadcastItem item = webAPIClient.GetBroadcastItem(this.Username);
                item.IsCleared = true;
                ApiObject webAPISendObject = new ApiObject();
                // IsNew false sends the item as a change to the existing broadcast, not as a new
                // one.
                webAPISendObject.IsNew = false;
                webAPISendObject.BroadcastItem = item;
                webAPIClient.SendApiObject(webAPISendObject);
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.broadcastCheckTimer = new System.Windows.Forms.Timer(this.components);
            this.lblWaiting = new Label();
            this.btnClose = new SimpleButton();
            this.SuspendLayout();
            // 
            // broadcastCheckTimer
            // 
            this.broadcastCheckTimer.Interval = 3000;
            this.broadcastCheckTimer.Tick += new EventHandler(this.BroadcastCheckTimer_Tick);
            // 
            // lblWaiting
            // 
            this.lblWaiting.Location = new System.Drawing.Point(12, 12);
            this.lblWaiting.Name = "lblWaiting";
            this.lblWaiting.Size = new System.Drawing.Size(300, 40);
            this.lblWaiting.Text = "Waiting for a colleague to take the broadcast...";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(237, 60);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Cancel";
            // 
            // WaitingForm
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(324, 95);
            this.Controls.Add(this.lblWaiting);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitingForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Waiting for a colleague";
            this.FormClosing += new FormClosingEventHandler(this.WaitingForm_FormClosing);
            this.Load += new EventHandler(this.WaitingForm_Load);
            this.ResumeLayout(false);
        }
    }
}
