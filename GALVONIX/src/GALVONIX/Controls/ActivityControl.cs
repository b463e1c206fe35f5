/*
 * Holds one Act activity for an editor and shows its type and start time in a read-only,
 * link-styled box; double-clicking the box opens that activity in Act's activity editor. Writing
 * EditValue stores the activity and its id, then RefreshData rewrites the box text, while reading
 * EditValue returns only the Guid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Act.Framework.Activities;
using Act.UI;
using Editing;

namespace GALVONIX.Controls
{
    public partial class ActivityControl : XtraUserControl, IEditValueHolder
    {
        private ActApplication _actApp;
        private Activity _activity;
        /// <summary>
        /// Guid.Empty stands for no activity, and is what EditValue reads back after a null value
        /// is set.
        /// </summary>
        private Guid _activityID = Guid.Empty;
        private IContainer components;
        private Label lblOpenActivity;
        private TextBox txtActivityInfo;

        public Guid ActivityId
        {
            get => _activityID;
            set => _activityID = value;
        }

        public object EditValue
        {
            get => ActivityId;
            // The ticket editor hands over the follow-up Activity, which is shown at once. Null
            // maps to Guid.Empty; any other value must be a boxed Guid, or the unboxing cast
            // throws InvalidCastException.
            set
            {
                _activity = value as Activity;
                // A bare Guid sets the id but leaves _activity null, so the box is cleared and a
                // double-click does nothing even though an id is held.
                ActivityId = _activity != null ? _activity.ActivityId : value == null ? Guid.Empty : (Guid)value;
                RefreshData();
            }
        }

        public ActivityControl()
        {
            _actApp = ActApplication.Instance;
            InitializeComponent();
        }

        private void RefreshData()
        {
            if (_activity != null)
            {
                // A null Type concatenates as empty, so the box then reads ": " followed by the
                // start time.
                txtActivityInfo.Text = _activity.Type?.ToString() + ": " + _activity.StartTime.ToString();
            }
            else
            {
                // Clearing here stops a previous activity's text staying on screen.
                txtActivityInfo.Text = "";
            }
        }

        private void txtActivityInfo_DoubleClick(object sender, EventArgs e)
        {
            // With no activity loaded, a double-click does nothing rather than opening an empty
            // editor.
            if (_activity != null)
            {
                _actApp.UIActivityManager.EditActivity(_activity, false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The box is anchored left and right, so it widens with the control while the label keeps
        /// its place.
        /// </summary>
        private void InitializeComponent()
        {
            lblOpenActivity = new Label();
            txtActivityInfo = new TextBox();
            SuspendLayout();
            // 
            // lblOpenActivity
            // 
            lblOpenActivity.AutoSize = true;
            lblOpenActivity.Location = new Point(4, 5);
            lblOpenActivity.Name = "lblOpenActivity";
            lblOpenActivity.Size = new Size(92, 13);
            lblOpenActivity.TabIndex = 28;
            lblOpenActivity.Text = "Open Activity...";
            // 
            // txtActivityInfo
            // 
            txtActivityInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtActivityInfo.BackColor = Color.FromArgb(235, 236, 239);
            txtActivityInfo.Cursor = Cursors.Hand;
            txtActivityInfo.ForeColor = Color.Blue;
            txtActivityInfo.Location = new Point(115, 2);
            txtActivityInfo.Name = "txtActivityInfo";
            txtActivityInfo.ReadOnly = true;
            txtActivityInfo.Size = new Size(175, 21);
            txtActivityInfo.TabIndex = 27;
            txtActivityInfo.TextAlign = HorizontalAlignment.Center;
            txtActivityInfo.DoubleClick += txtActivityInfo_DoubleClick;
            // 
            // ActivityControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(lblOpenActivity);
            Controls.Add(txtActivityInfo);
            Name = "ActivityControl";
            Size = new Size(293, 24);
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
