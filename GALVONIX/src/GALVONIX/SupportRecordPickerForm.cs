/*
 * Shows a caller-supplied DataTable in a read-only grid and returns the Guid held in column 0 of
 * the row the user picks. The caller assigns DataList, shows the form, and reads RecordID after it
 * closes. Load binds the grid. OK or a double-click on the grid parses the selected row into
 * RecordID and closes the form. Cancel closes it without touching RecordID.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace GALVONIX
{
    public partial class SupportRecordPickerForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region PrivateFields
        /// <summary>
        /// Null until the caller assigns it. A null table binds as an empty grid, so OK then only
        /// shows the no-selection message.
        /// </summary>
        private DataTable dataList = null;
        /// <summary>
        /// OK writes this only after a successful parse, so Guid.Empty means no row was picked
        /// unless the caller preset another value.
        /// </summary>
        private Guid recordId = Guid.Empty;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dgvRecord;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraBars.FormAssistant formAssistant1;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar1;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        /// <summary>
        /// Public so the caller can replace the prompt text that InitializeComponent sets.
        /// </summary>
        public System.Windows.Forms.Label lblInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="SupportRecordPickerForm"/> class.
        /// </summary>
        #endregion

        #region Constructors
        public SupportRecordPickerForm()
        {
            // Creates the controls and wires the Load, Shown and Click handlers that the rest of
            // the form relies on.
            InitializeComponent();
        }
        #endregion

        #region Events
        private void SupportRecordPickerForm_Load(object sender, EventArgs e)
        {
            // The grid binds only on Load, so DataList must be assigned before the form is shown.
            // Later assignments are not picked up.
            dgvRecord.DataSource = DataList;
        }
        private void BtnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // With FullRowSelect and MultiSelect off, this holds at most one row.
                System.Windows.Forms.DataGridViewSelectedRowCollection selectedRows = dgvRecord.SelectedRows;
                // This also covers an empty table, where no row can be selected.
                if (selectedRows == null || selectedRows.Count <= 0)
                {
                    _ = DevExpress.XtraEditors.XtraMessageBox.Show(ActUtil.Res(38812), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    // Returning here keeps the dialog open so the user can pick a row.
                    return;
                }
                // Column 0 of the selected row must hold a Guid string. With MultiSelect off,
                // index 0 is the only selected row. A null cell or unparsable text throws, the
                // catch below shows the message, the dialog stays open and RecordID keeps its old
                // value.
                RecordID = Guid.Parse(selectedRows[0].Cells[0].Value.ToString());
                // No DialogResult is set, so ShowDialog returns Cancel here too. Callers must read
                // RecordID, not the result.
                Close();
            }
            catch (Exception ex)
            {
                // The exception text is appended to a looked-up prefix message, and the form stays
                // open.
                _ = DevExpress.XtraEditors.XtraMessageBox.Show(ActUtil.Res(38890) + ex.Message, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
        private void DgvRecord_DoubleClick(object sender, EventArgs e)
        {
            // The handler ignores its arguments, so null is safe to pass.
            BtnOK_Click(null, null);
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // RecordID is left as it was: Guid.Empty unless the caller set it.
            Close();
        }
        private void SupportRecordPickerForm_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form also disposes the child controls added in InitializeComponent.
            base.Dispose(disposing);
        }
        #endregion

        #region Design Code
        /// <summary>
        /// ReadOnly, MultiSelect off, FullRowSelect and AllowUserToAddRows off mean a selection is
        /// always one whole data row and never the blank new-row line, which is what the OK
        /// handler's read of row 0, cell 0 expects.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportRecordPickerForm));
            this.dgvRecord = new System.Windows.Forms.DataGridView();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            this.ribbonStatusBar1 = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            ((System.ComponentModel.ISupportInitialize)(dgvRecord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ribbonControl1)).BeginInit();
            SuspendLayout();

            dgvRecord.AllowUserToAddRows = false;
            dgvRecord.AllowUserToDeleteRows = false;
            dgvRecord.AllowUserToResizeRows = false;
            dgvRecord.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            dgvRecord.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvRecord.Cursor = System.Windows.Forms.Cursors.Hand;
            dgvRecord.Location = new System.Drawing.Point(12, 58);
            dgvRecord.MultiSelect = false;
            dgvRecord.Name = "dgvRecord";
            dgvRecord.ReadOnly = true;
            dgvRecord.RowHeadersVisible = false;
            dgvRecord.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvRecord.Size = new System.Drawing.Size(673, 152);
            dgvRecord.TabIndex = 0;
            dgvRecord.DoubleClick += DgvRecord_DoubleClick;

            lblInfo.AutoSize = true;
            lblInfo.Location = new System.Drawing.Point(12, 39);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new System.Drawing.Size(660, 13);
            lblInfo.TabIndex = 1;
            lblInfo.Text = ActUtil.Res(38986);

            btnOK.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            btnOK.Location = new System.Drawing.Point(529, 216);
            btnOK.Name = ActUtil.Res(39264);
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 2;
            btnOK.Text = ActUtil.Res(39286);
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(this.BtnOK_Click);

            btnCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            btnCancel.Location = new System.Drawing.Point(610, 216);
            btnCancel.Name = ActUtil.Res(38694);
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = ActUtil.Res(526);
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);

            ribbonStatusBar1.Location = new System.Drawing.Point(0, 242);
            ribbonStatusBar1.Name = ActUtil.Res(39300);
            ribbonStatusBar1.Ribbon = null;
            ribbonStatusBar1.Size = new System.Drawing.Size(697, 20);

            ribbonControl1.ExpandCollapseItem.Id = 0;
            ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { ribbonControl1.ExpandCollapseItem });
            ribbonControl1.Location = new System.Drawing.Point(0, 0);
            ribbonControl1.MaxItemId = 1;
            ribbonControl1.Name = ActUtil.Res(544);
            ribbonControl1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl1.ShowCategoryInCaption = false;
            ribbonControl1.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl1.ShowFullScreenButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            ribbonControl1.ShowQatLocationSelector = false;
            ribbonControl1.ShowToolbarCustomizeItem = false;
            ribbonControl1.Size = new System.Drawing.Size(697, 27);
            ribbonControl1.Toolbar.ShowCustomizeItem = false;

            AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(697, 251);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(lblInfo);
            Controls.Add(dgvRecord);
            Controls.Add(ribbonControl1);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = ActUtil.Res(39336);
            Ribbon = ribbonControl1;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = ActUtil.Res(39386);
            Load += new System.EventHandler(this.SupportRecordPickerForm_Load);
            Shown += new System.EventHandler(this.SupportRecordPickerForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(dgvRecord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ribbonControl1)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the data list.
        /// </summary>
        /// <value>
        /// The data list.
        /// </value>
        public DataTable DataList { get => dataList; set => dataList = value; }

        /// <summary>
        /// Gets or sets the record identifier.
        /// </summary>
        /// <value>
        /// The record identifier.
        /// </value>
        public Guid RecordID { get => recordId; set => recordId = value; }
        #endregion
    }
}
