using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.Ribbon;
using GALVONIX.Classes;
using GALVONIX.DataStruct;
using QueueApi;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GALVONIX.Forms
{
    /// <summary>
    /// Window listing the support queue from the web API. A queue item is turned into a ticket
    /// for its contact, after which it leaves the queue, or it is deleted. The list is reloaded
    /// every minute; items not seen before raise an alert and a sound when the settings ask for
    /// them.
    /// </summary>
    public class QueueDashboardForm : RibbonForm
    {
        // The names QueuePropertyDescriptor knows, shown as the grid's columns in this order.
        private static readonly string[] columnNames = { "Date", "Contact", "CustomerCompany", "CustomerEmail", "Priority", "Category", "Status", "Description", "RecordCreator" };
        private QueueItemList queueList = new QueueItemList();
        // Ids of the items already listed; null until the first load, which raises no alert.
        private List<int> knownQueueItems = null;
        private QueueApiClient webAPIClient = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer queueCheckTimer;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnCreateTicket;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripButton btnRefresh;
        private System.Windows.Forms.GroupBox groupControl1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;

        public GlobalConfig.ConfigurationItem GlobalConfig { get; internal set; }

        public QueueDashboardForm()
        {
            InitializeComponent();
            foreach (string name in columnNames)
            {
                this.queueList.PropertyDescriptorList.Add(new QueuePropertyDescriptor(name, typeof(QueueItem), typeof(string)));
            }
        }

        private void QueueDashboardForm_Load(object sender, EventArgs e)
        {
            webAPIClient = new QueueApiClient(this.GlobalConfig.TicketWebAPIPasscode, this.GlobalConfig.TicketWebAPIURL);
            this.ReloadQueueListUI();
            this.queueCheckTimer.Start();
        }

        private void QueueCheckTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // A failed refresh is swallowed so the timer keeps ticking.
                ReloadQueueListUI();
            }
            catch
            {
            }
        }

        private void ReloadQueueListUI()
        {
            List<QueueItem> newItems = new List<QueueItem>();
            List<int> listedItems = new List<int>();
            this.queueList.Clear();
            foreach (QueueItem queueItem in webAPIClient.FetchQueueItems())
            {
                this.queueList.Add(queueItem);
                listedItems.Add(queueItem.Id);
                if (this.knownQueueItems != null && !this.knownQueueItems.Contains(queueItem.Id))
                {
                    newItems.Add(queueItem);
                }
            }
            this.knownQueueItems = listedItems;
            this.gridControl1.DataSource = null;
            this.gridControl1.DataSource = this.queueList;
            if (newItems.Count > 0)
            {
                AlertNewItems(newItems);
            }
        }

        private void AlertNewItems(List<QueueItem> newItems)
        {
            if (this.GlobalConfig.PlayAlertSound)
            {
                System.Media.SystemSounds.Exclamation.Play();
            }
            if (this.GlobalConfig.DisplayQueueAlert)
            {
                List<string> descriptions = newItems.ConvertAll(queueItem => queueItem.Description);
                AlertInfo info = new AlertInfo(newItems.Count + " new in the support queue", string.Join(Environment.NewLine, descriptions));
                info.AutoCloseFormOnClick = true;
                AlertForm alertForm = new AlertForm(this.Location, (IAlertControl)null, info);
                // The alert sits in the bottom-right corner of the screen holding this window.
                Rectangle rect = Screen.GetWorkingArea(this);
                alertForm.ShowForm(this, new Point(rect.Right - alertForm.Width, rect.Bottom - alertForm.Height));
                alertForm.AutoFormDelay = 60000;
            }
        }

        private void btnCreateTicket_Click(object sender, EventArgs e)
        {
            QueueItem queueItem = this.gridView1.GetFocusedRow() as QueueItem;
            if (queueItem == null)
            {
                return;
            }
            CustomTableManager customTableManager = new CustomTableManager(Act.UI.ActApplication.Instance.ActFramework);
            // The ticket takes the queue item's number, text and notes; the item leaves the queue
            // only once the ticket is saved.
            Guid ticketId = customTableManager.CreateServiceRecord(customTableManager.GetContactByContactID(queueItem.ContactID),
                queueItem.Id.ToString(), queueItem.Description, queueItem.Priority, queueItem.Category, queueItem);
            if (ticketId != Guid.Empty)
            {
                webAPIClient.DeleteQueueItem(queueItem.Id);
            }
            ReloadQueueListUI();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            QueueItem queueItem = this.gridView1.GetFocusedRow() as QueueItem;
            if (queueItem == null)
            {
                return;
            }
            webAPIClient.DeleteQueueItem(queueItem.Id);
            ReloadQueueListUI();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            ReloadQueueListUI();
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
            this.queueCheckTimer = new System.Windows.Forms.Timer(this.components);
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnCreateTicket = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.groupControl1 = new System.Windows.Forms.GroupBox();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // queueCheckTimer
            // 
            // 60000 ms is 1 minute.
            this.queueCheckTimer.Interval = 60000;
            this.queueCheckTimer.Tick += new EventHandler(this.QueueCheckTimer_Tick);
            // 
            // ribbon
            // 
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.Name = "ribbon";
            this.ribbon.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.MacOffice;
            this.ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbon.Size = new System.Drawing.Size(800, 27);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCreateTicket,
            this.btnDelete,
            this.btnRefresh});
            this.toolStrip1.Location = new System.Drawing.Point(0, 27);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(800, 25);
            this.toolStrip1.TabIndex = 1;
            // 
            // btnCreateTicket
            // 
            this.btnCreateTicket.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCreateTicket.Name = "btnCreateTicket";
            this.btnCreateTicket.Text = "Create ticket";
            this.btnCreateTicket.Click += new EventHandler(this.btnCreateTicket_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.Controls.Add(this.gridControl1);
            this.groupControl1.Location = new System.Drawing.Point(0, 55);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(800, 395);
            this.groupControl1.TabIndex = 2;
            this.groupControl1.TabStop = false;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // QueueDashboardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 462);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.ribbon);
            this.Name = "QueueDashboardForm";
            this.Ribbon = this.ribbon;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Support queue";
            this.Load += new EventHandler(this.QueueDashboardForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
