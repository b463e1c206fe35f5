/*
 * Shows a shared availability list of the host application's users through a StatusApiClient web
 * service, and lets the current user toggle their status, set a message, and send or answer
 * broadcast messages. Load builds the client from GlobalConfig, fills the grid with
 * ReloadStatusListUI, and starts the broadcast poll worker and the status-prompt worker. A
 * five-minute timer, and toggling availability or setting the message, reload the list again. The
 * workers loop on pool threads and pass results to the UI thread through ReportProgress and
 * RunWorkerCompleted, where message boxes ask the user. Closing only hides the form, so the timer
 * and workers keep running.
 */
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using GALVONIX.Classes;
using GALVONIX.DataStruct;
using ApiClients;
using Resources;
using Resources2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace GALVONIX.Forms
{
    public class StatusForm : RibbonForm
    {
        private bool changingStatus = true;
        private string username = "";
        /// <summary>
        /// currentStatus is the row in statusList whose username matches this user's logon,
        /// compared case-insensitively. Only ReloadStatusListUI assigns it, and the toolbar
        /// handlers and both workers read or change it.
        /// </summary>
        private string currentBroadcastMessage = "";
        private StatusItem currentStatus;
        private StatusItemList statusList;
        private System.Windows.Forms.Timer webAPIStatusCheckTimer;
        private StatusApiClient webAPIClient = null;
        private GlobalConfig.ConfigurationItem globalConfig;
        /// <summary>
        /// Ids of broadcasts the user answered No to. The poll worker skips them, and Load starts a
        /// new empty list.
        /// </summary>
        private List<int> declinedBroadcastIds = new List<int>();

        /// <summary>
        /// Static, so one poll worker is shared by every StatusForm. InitializeBackgroundWorker
        /// replaces it each time polling restarts.
        /// </summary>
        private static BackgroundWorker bgBroadcastPoll;
        private static BackgroundWorker bgStatusPrompt;
        private bool obeyStatusUpdatePromptDuration = false;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.FormAssistant formAssistant1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private System.Windows.Forms.GroupBox groupControl1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAvailable;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel lblMessage;
        private System.Windows.Forms.ToolStripTextBox txtMessage;
        private System.Windows.Forms.ToolStripButton btnSetMessage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripDropDownButton ddbActions;
        private System.Windows.Forms.ToolStripMenuItem mnuBroadcast;
        private DevExpress.XtraBars.ToastNotifications.ToastNotificationsManager toastNotificationsManager1;

        /// <summary>
        /// Holds the passcode, the service URL and the prompt duration. It must be set before the
        /// form loads, because Load builds webAPIClient from it and the workers read it.
        /// </summary>
        public GlobalConfig.ConfigurationItem GlobalConfig { get => globalConfig; internal set => globalConfig = value; }

        public StatusForm()
        {
            InitializeComponent();
            this.statusList = new StatusItemList();
            this.webAPIStatusCheckTimer = new System.Windows.Forms.Timer();
            // 300000 ms is five minutes between list refreshes. The timer starts here, before
            // Load, so its first tick comes five minutes after construction.
            this.webAPIStatusCheckTimer.Interval = 300000;
            this.webAPIStatusCheckTimer.Enabled = true;
            this.webAPIStatusCheckTimer.Tick += WebAPIStatusCheckTimer_Tick;
            Act.Framework.ActFramework actFramework = Act.UI.ActApplication.Instance.ActFramework;
            // The host application's logon name identifies this user's own row and their own
            // broadcasts.
            this.username = actFramework.CurrentUser.UserLogOn;
            // The prompt worker is created here but only started in Load. Progress reporting is
            // switched on because doPromptStatusUpdate uses ReportProgress to reach the UI thread.
            StatusForm.bgStatusPrompt = new BackgroundWorker();
            StatusForm.bgStatusPrompt.DoWork += new DoWorkEventHandler(this.doPromptStatusUpdate);
            StatusForm.bgStatusPrompt.WorkerReportsProgress = true;
            StatusForm.bgStatusPrompt.ProgressChanged += new ProgressChangedEventHandler(this.bgStatusPrompt_ProgressChanged);
        }

        /// <summary>
        /// Runs on the UI thread each time the prompt loop finds the user unavailable. The prompt
        /// text is formatted with the configured duration in seconds. Yes marks the user available,
        /// sends the current toolbar message with it, and refreshes the list. No leaves the status
        /// as it is, so the prompt comes back after the next wait.
        /// </summary>
        private void bgStatusPrompt_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (XtraMessageBox.Show(string.Format(ResourceStrings.GetString(45920), this.GlobalConfig.StatusUpdatePromptDuration), "Broadcast message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                currentStatus.Available = true;
                UpdateMyStatus();
                ReloadStatusListUI();
            }
        }

        private void doPromptStatusUpdate(object sender, DoWorkEventArgs e)
        {
            // A duration of zero or less turns the prompt off, and the worker ends at once.
            if (this.GlobalConfig.StatusUpdatePromptDuration <= 0)
            {
                return;
            }

            while (true)
            {
                // The duration is in seconds. For example, 300 sleeps 300000 ms, so an unavailable
                // user is asked every five minutes. The loop has no exit, so the worker stays busy
                // for the life of the process.
                System.Threading.Thread.Sleep(((int)this.GlobalConfig.StatusUpdatePromptDuration) * 1000);
                if (!currentStatus.Available)
                {
                    // ReportProgress raises ProgressChanged on the thread that started the worker,
                    // so the message box opens on the UI thread and not on this one. It needs
                    // WorkerReportsProgress to be set, or it throws. It goes through this loop's
                    // own worker: the static one is replaced by every new StatusForm.
                    ((BackgroundWorker)sender).ReportProgress(0);
                }
            }
        }

        private void doPollBroadcastMessage(object sender, DoWorkEventArgs e)
        {
            // Polls every 20 seconds until cancelled. It returns the first broadcast not yet
            // declined, which ends the worker and hands the item to broadcastPollComplete.
            while (!StatusForm.bgBroadcastPoll.CancellationPending)
            {
                if (currentStatus.Available)
                {
                    // Stays null when the call throws, which skips the scan below for this round.
                    StatusAPIResult webAPIResult = null;
                    // A failed poll, such as during a network outage, finds nothing, so polling
                    // goes on after the usual wait.
                    try
                    {
                        webAPIResult = webAPIClient.GetStatus();
                    }
                    catch
                    {
                    }
                    if (webAPIResult != null)
                    {
                        foreach (BroadcastItem item in webAPIResult.BroadcastItemList)
                        {
                            // Ids the user already declined are skipped, so the same broadcast is
                            // not offered twice, and so are the user's own broadcasts.
                            if (declinedBroadcastIds.Contains(item.Id) || item.FromUsername.ToLower() == this.username.ToLower())
                                continue;

                            // Only the first broadcast that qualifies is returned. Later ones in
                            // the same result are offered when polling restarts after this one is
                            // answered.
                            e.Result = item;
                            return;
                        }
                    }
                }
                System.Threading.Thread.Sleep(20000);
            }
        }

        /// <summary>
        /// Any error from the refresh is swallowed, so a failing service does not raise an error
        /// from the timer. The next tick, five minutes later, tries again.
        /// </summary>
        private void WebAPIStatusCheckTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                ReloadStatusListUI();
            }
            catch
            {
            }

        }

        /// <summary>
        /// Removes the named user's entry from the service. It creates the client itself if Load
        /// has not run yet, which needs GlobalConfig to be set. Failures are ignored, so the caller
        /// gets no sign that the removal failed.
        /// </summary>
        public void SignOutUser(string Username)
        {
            try
            {
                if (webAPIClient == null)
                    webAPIClient = new StatusApiClient(this.GlobalConfig.TicketWebAPIPasscode, this.GlobalConfig.TicketWebAPIURL);
                webAPIClient.DeleteQueueItemByKey(Username);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Order matters here: the grid columns are built first, and the client must exist before
        /// ReloadStatusListUI, which returns with an empty list without it. Polling starts
        /// afterwards, once currentStatus has been found or created.
        /// </summary>
        private void StatusForm_Load(object sender, EventArgs e)
        {
            this.AddPropertiesToStatusListGrid();
            // Each Load starts with no declined broadcasts, so broadcasts declined before are
            // offered again.
            this.declinedBroadcastIds = new List<int>();
            webAPIClient = new StatusApiClient(this.GlobalConfig.TicketWebAPIPasscode, this.GlobalConfig.TicketWebAPIURL);
            this.ReloadStatusListUI();
            this.InitializeBackgroundWorker();
            // bgStatusPrompt is static and never finishes. Calling RunWorkerAsync on a busy worker
            // throws, so a second Load must not start it again.
            if (!StatusForm.bgStatusPrompt.IsBusy)
            {
                StatusForm.bgStatusPrompt.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Shown refreshes once more after Load, so the first view reflects the service's state at
        /// the moment the form appears.
        /// </summary>
        private void StatusForm_Shown(object sender, EventArgs e)
        {
            ReloadStatusListUI();
        }

        /// <summary>
        /// Rebuilds statusList from the service each time. When no client exists, it leaves the
        /// list empty and returns.
        /// </summary>
        private void ReloadStatusListUI()
        {
            this.statusList.Clear();
            if (webAPIClient == null)
            {
                return;
            }

            foreach (StatusItem statusItem in webAPIClient.GetStatusItems())
            {
                this.statusList.Add(statusItem);
                // The match ignores case, so "Alice" and "alice" are the same user. If several
                // rows match, the last one becomes currentStatus.
                if (statusItem.Username.ToLower() == this.username.ToLower())
                {
                    this.currentStatus = statusItem;
                }
            }

            if (this.currentStatus != null)
            {
                this.LoadStatusListToStatusListGrid();
                this.LoadMyStatusToToolbar();
            }
            else
            {
                // No entry exists for this user yet, so one is registered as available and the
                // list is fetched again. The registered entry is kept as the user's own, so the
                // recursion ends there even when the service does not return it.
                ApiObject webAPISendObject = new ApiObject();
                webAPISendObject.IsNew = true;
                webAPISendObject.Passcode = this.GlobalConfig.TicketWebAPIPasscode;
                webAPISendObject.StatusItem = new StatusItem();
                webAPISendObject.StatusItem.Available = true;
                webAPISendObject.StatusItem.LastUpdated = DateTime.UtcNow;
                webAPISendObject.StatusItem.Username = this.username;
                webAPIClient.PutApiObject(webAPISendObject);
                this.currentStatus = webAPISendObject.StatusItem;
                ReloadStatusListUI();
            }
        }

        /// <summary>
        /// Replaces the shared poll worker with a new one that is wired to this form's handlers,
        /// can be cancelled, and starts at once. Load calls it, and so does broadcastPollComplete
        /// after each broadcast it handles.
        /// </summary>
        private void InitializeBackgroundWorker()
        {
            if (StatusForm.bgBroadcastPoll != null)
            {
                StatusForm.bgBroadcastPoll.Dispose();
            }
            StatusForm.bgBroadcastPoll = new BackgroundWorker();
            StatusForm.bgBroadcastPoll.DoWork -= new DoWorkEventHandler(this.doPollBroadcastMessage);
            StatusForm.bgBroadcastPoll.DoWork += new DoWorkEventHandler(this.doPollBroadcastMessage);

            StatusForm.bgBroadcastPoll.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.broadcastPollComplete);
            StatusForm.bgBroadcastPoll.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.broadcastPollComplete);

            StatusForm.bgBroadcastPoll.WorkerSupportsCancellation = true;
            StatusForm.bgBroadcastPoll.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread when the poll worker ends. Result holds the broadcast found, or
        /// null; after a failed poll it is not read, as that would rethrow the error here.
        /// </summary>
        private void broadcastPollComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // Polling is restarted only inside this branch. A poll that ended with an error or
            // with no result leaves polling stopped until the next Load.
            if (e.Error == null && e.Result != null)
            {
                BroadcastItem broadcastItem = e.Result as BroadcastItem;

                // Yes claims the broadcast by stamping TakenByUsername and sending it as an
                // update. Either way polling restarts.
                if (XtraMessageBox.Show(broadcastItem.FromUsername + "\n" + broadcastItem.Message, "Broadcast message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The claim is stamped with the host's current logon, which is the same source
                    // that sets username.
                    broadcastItem.TakenByUsername = Act.UI.ActApplication.Instance.ActFramework.CurrentUser.UserLogOn;
                    ApiObject webAPISendObject = new ApiObject();
                    webAPISendObject.IsNew = false;
                    webAPISendObject.Passcode = this.GlobalConfig.TicketWebAPIPasscode;
                    webAPISendObject.BroadcastItem = broadcastItem;
                    webAPIClient.SendApiObject(webAPISendObject);
                }
                else
                {
                    // Declining records the id, so this broadcast is not offered again until the
                    // next Load clears the list.
                    declinedBroadcastIds.Add(broadcastItem.Id);
                }
                InitializeBackgroundWorker();
            }
        }

        /// <summary>
        /// Builds the four property descriptors of statusList and the four grid columns bound to
        /// them. A column binds to a descriptor only when its FieldName equals that descriptor's
        /// name, so each pair uses the same resource string. The first descriptor is a bool, and
        /// the other three are strings.
        /// </summary>
        private void AddPropertiesToStatusListGrid()
        {
            this.gridView1.Columns.Clear();
            this.statusList.PropertyDescriptorList.Clear();
            this.statusList.PropertyDescriptorList.Add(new StatusPropertyDescriptor(ResourceStrings.GetString(46368), typeof(bool), typeof(bool)));
            this.statusList.PropertyDescriptorList.Add(new StatusPropertyDescriptor(ResourceStrings.GetString(46416), typeof(string), typeof(string)));
            this.statusList.PropertyDescriptorList.Add(new StatusPropertyDescriptor(ResourceStrings.GetString(46436), typeof(string), typeof(string)));
            this.statusList.PropertyDescriptorList.Add(new StatusPropertyDescriptor(ResourceStrings.GetString(46454), typeof(string), typeof(string)));

            GridColumn colAvailable = new GridColumn();
            colAvailable.FieldName = ResourceStrings.GetString(46368);
            colAvailable.Caption = ResourceStrings.GetString(46368);
            colAvailable.Visible = true;
            this.gridView1.Columns.Add(colAvailable);

            GridColumn colText1 = new GridColumn();
            colText1.FieldName = ResourceStrings.GetString(46416);
            colText1.Caption = ResourceStrings.GetString(46416);
            colText1.UnboundType = DevExpress.Data.UnboundColumnType.String;
            colText1.Visible = true;
            this.gridView1.Columns.Add(colText1);

            GridColumn colText2 = new GridColumn();
            colText2.FieldName = ResourceStrings.GetString(46436);
            colText2.Caption = ResourceStrings.GetString(46436);
            colText2.UnboundType = DevExpress.Data.UnboundColumnType.String;
            colText2.Visible = true;
            this.gridView1.Columns.Add(colText2);

            GridColumn colText3 = new GridColumn();
            colText3.FieldName = ResourceStrings.GetString(46454);
            // Only this column's caption comes from a different resource string than its field
            // name. The binding still goes through FieldName.
            colText3.Caption = ResourceStrings.GetString(46480);
            colText3.UnboundType = DevExpress.Data.UnboundColumnType.String;
            colText3.Visible = true;
            this.gridView1.Columns.Add(colText3);

            // Only the first column, the bool one, is sized to its content, and the others keep
            // their default widths.
            this.gridView1.Columns[0].Width = this.gridView1.Columns[0].GetBestWidth();
        }

        private void btnAvailable_Click(object sender, EventArgs e)
        {
            // Flips availability locally, sends it together with the current toolbar message, then
            // reloads so the grid and button show what the service now holds.
            currentStatus.Available = (!currentStatus.Available);
            UpdateMyStatus();
            ReloadStatusListUI();
        }

        /// <summary>
        /// Sends the message text with availability unchanged, then reloads to show it.
        /// </summary>
        private void btnSetMessage_Click(object sender, EventArgs e)
        {
            UpdateMyStatus();
            ReloadStatusListUI();
        }

        /// <summary>
        /// The toolbar is read before sending, so every status update also carries the current
        /// message text and a fresh UTC timestamp.
        /// </summary>
        private void UpdateMyStatus()
        {
            ReadMyStatusFromToolbar();
            SendMyStatus();
        }

        private void ReadMyStatusFromToolbar()
        {
            currentStatus.Message = txtMessage.Text;
            currentStatus.LastUpdated = DateTime.UtcNow;
        }

        /// <summary>
        /// Puts the whole currentStatus object with IsNew false, which marks it as an update of the
        /// existing entry and not a new registration.
        /// </summary>
        private void SendMyStatus()
        {
            ApiObject webAPISendObject = new ApiObject();
            webAPISendObject.IsNew = false;
            webAPISendObject.Passcode = this.GlobalConfig.TicketWebAPIPasscode;
            webAPISendObject.StatusItem = currentStatus;
            webAPIClient.PutApiObject(webAPISendObject);
        }

        /// <summary>
        /// The image is cleared first, so with no current status the button has no image and the
        /// toolbar is disabled.
        /// </summary>
        private void LoadMyStatusToToolbar()
        {
            this.btnAvailable.Image = null;
            if (currentStatus == null)
            {
                this.toolStrip1.Enabled = false;
                return;
            }
            this.toolStrip1.Enabled = true;
            if (currentStatus.Available)
            {
                // Uses the same resource string as the first grid column's name. The other state
                // takes its own text and a different bitmap.
                this.btnAvailable.Text = ResourceStrings.GetString(46368);
                this.btnAvailable.Image = AppInfo.GetBitmapImage7();
            }
            else
            {
                this.btnAvailable.Text = ResourceStrings.GetString(46390);
                this.btnAvailable.Image = AppInfo.GetBitmapImage31();
            }
        }

        /// <summary>
        /// The data source is detached before the columns and descriptors are rebuilt, then
        /// attached again, so the grid binds to the new set.
        /// </summary>
        private void LoadStatusListToStatusListGrid()
        {
            this.gridControl1.DataSource = null;
            this.AddPropertiesToStatusListGrid();
            this.gridControl1.DataSource = statusList;
        }

        private void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
        }

        /// <summary>
        /// On OK, sends a new broadcast signed with the current logon and stamped in UTC. It then
        /// blocks on a modal WaitingForm, which is given the same user and configuration.
        /// </summary>
        private void btnBroadcast_Click(object sender, EventArgs e)
        {
            using (BroadcastMessageForm broadcastForm = new BroadcastMessageForm())
            {
                if (broadcastForm.ShowDialog() == DialogResult.OK)
                {
                    ApiObject webAPISendObject = new ApiObject();
                    webAPISendObject.IsNew = true;
                    {
                        var broadcastItem = new BroadcastItem();
                        broadcastItem.FromUsername = Act.UI.ActApplication.Instance.ActFramework.CurrentUser.UserLogOn;
                        broadcastItem.LastUpdated = DateTime.UtcNow;
                        broadcastItem.Message = broadcastForm.Message;
                        webAPISendObject.BroadcastItem = broadcastItem;
                    }
                    webAPIClient.SendApiObject(webAPISendObject);

                    using (WaitingForm waitingForm = new WaitingForm())
                    {
                        waitingForm.Username = Act.UI.ActApplication.Instance.ActFramework.CurrentUser.UserLogOn;
                        waitingForm.GlobalConfig = this.GlobalConfig;
                        waitingForm.ShowDialog();
                    }
                }
            }
        }
        /// <summary>
        /// Cancelling the close keeps the form and its handlers alive, so it can be shown again.
        /// The timer and both workers keep running while it is hidden.
        /// </summary>
        private void StatusForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }
        /// <summary>
        /// Disposes the designer's component container, which includes the toast notification
        /// manager, before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the ribbon, toolbar and read-only grid. It also wires the Load,
        /// Shown and FormClosing handlers and the button clicks that drive the rest of the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusForm));
            this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.groupControl1 = new System.Windows.Forms.GroupBox();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAvailable = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.lblMessage = new System.Windows.Forms.ToolStripLabel();
            this.txtMessage = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSetMessage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ddbActions = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnuBroadcast = new System.Windows.Forms.ToolStripMenuItem();
            this.toastNotificationsManager1 = new DevExpress.XtraBars.ToastNotifications.ToastNotificationsManager(this.components);
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toastNotificationsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "ribbonPage1";
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.Controls.Add(this.gridControl1);
            this.groupControl1.Location = new System.Drawing.Point(0, 55);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(603, 395);
            this.groupControl1.TabIndex = 4;
            this.groupControl1.TabStop = false;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(3, 17);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(597, 375);
            this.gridControl1.TabIndex = 3;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsDetail.EnableMasterViewMode = false;
            this.gridView1.OptionsLayout.StoreAllOptions = true;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.OptionsView.WaitAnimationOptions = DevExpress.XtraEditors.WaitAnimationOptions.Indicator;
            this.gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView1_RowCellStyle);
            // 
            // ribbon
            // 
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbon.ExpandCollapseItem});
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.MaxItemId = 1;
            this.ribbon.Name = "ribbon";
            this.ribbon.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.MacOffice;
            this.ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowCategoryInCaption = false;
            this.ribbon.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbon.ShowQatLocationSelector = false;
            this.ribbon.ShowToolbarCustomizeItem = false;
            this.ribbon.Size = new System.Drawing.Size(603, 27);
            this.ribbon.Toolbar.ShowCustomizeItem = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAvailable,
            this.toolStripSeparator1,
            this.lblMessage,
            this.txtMessage,
            this.toolStripSeparator2,
            this.btnSetMessage,
            this.toolStripSeparator3,
            this.ddbActions});
            this.toolStrip1.Location = new System.Drawing.Point(0, 27);
            this.toolStrip1.Name = ResourceStrings.GetString(46508);
            this.toolStrip1.Size = new System.Drawing.Size(603, 25);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = ResourceStrings.GetString(46508);
            // 
            // btnAvailable
            // 
            this.btnAvailable.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.GetString(46532))));
            this.btnAvailable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAvailable.Name = ResourceStrings.GetString(46566);
            this.btnAvailable.Size = new System.Drawing.Size(59, 22);
            this.btnAvailable.Text = ResourceStrings.GetString(11376);
            this.btnAvailable.Click += new System.EventHandler(this.btnAvailable_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = ResourceStrings.GetString(46588);
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // lblMessage
            // 
            this.lblMessage.Name = ResourceStrings.GetString(46630);
            this.lblMessage.Size = new System.Drawing.Size(36, 22);
            this.lblMessage.Text = ResourceStrings.GetString(46664);
            // 
            // txtMessage
            // 
            this.txtMessage.Name = ResourceStrings.GetString(46678);
            this.txtMessage.Size = new System.Drawing.Size(200, 25);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = ResourceStrings.GetString(46712);
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnSetMessage
            // 
            this.btnSetMessage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSetMessage.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.GetString(46754))));
            this.btnSetMessage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSetMessage.Name = ResourceStrings.GetString(46802);
            this.btnSetMessage.Size = new System.Drawing.Size(35, 22);
            this.btnSetMessage.Text = ResourceStrings.GetString(46838);
            this.btnSetMessage.Click += new System.EventHandler(this.btnSetMessage_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = ResourceStrings.GetString(46850);
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // ddbActions
            // 
            this.ddbActions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ddbActions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuBroadcast});
            this.ddbActions.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.GetString(46892))));
            this.ddbActions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ddbActions.Name = ResourceStrings.GetString(46956);
            this.ddbActions.Size = new System.Drawing.Size(121, 22);
            this.ddbActions.Text = ResourceStrings.GetString(47008);
            // 
            // mnuBroadcast
            // 
            this.mnuBroadcast.Name = ResourceStrings.GetString(47048);
            this.mnuBroadcast.Size = new System.Drawing.Size(190, 22);
            this.mnuBroadcast.Text = ResourceStrings.GetString(47120);
            this.mnuBroadcast.Click += new System.EventHandler(this.btnBroadcast_Click);
            // 
            // toastNotificationsManager1
            // 
            this.toastNotificationsManager1.ApplicationId = ResourceStrings.GetString(47164);
            this.toastNotificationsManager1.ApplicationName = ResourceStrings.GetString(47240);
            // 
            // StatusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(603, 462);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.ribbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = ResourceStrings.GetString(47270);
            this.Ribbon = this.ribbon;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ResourceStrings.GetString(47294);
            this.FormClosing += new FormClosingEventHandler(this.StatusForm_FormClosing);
            this.Load += new EventHandler(this.StatusForm_Load);
            this.Shown += new EventHandler(this.StatusForm_Shown);
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toastNotificationsManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
