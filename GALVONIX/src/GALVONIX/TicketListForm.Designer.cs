using System.Windows.Forms;

namespace GALVONIX
{
    public partial class TicketListForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpList;
        private System.Windows.Forms.GroupBox grpFilter;
        private System.Windows.Forms.RadioButton rdoDueDate;
        private System.Windows.Forms.RadioButton rdoUrgency;
        private System.Windows.Forms.RadioButton radPriority;
        private System.Windows.Forms.Label labFilter;
        private System.Windows.Forms.ComboBox cmbFilter;
        private System.Windows.Forms.ContextMenuStrip LoadFileContext;
        private System.Windows.Forms.ToolStripMenuItem OpenService;
        private System.Windows.Forms.ToolStripMenuItem OpenContact;
        private System.Windows.Forms.Label labStartDateFrom;
        private System.Windows.Forms.DateTimePicker dtDateRangeTo;
        private System.Windows.Forms.DateTimePicker dtDateRangeFrom;
        private System.Windows.Forms.Label labStartDateTo;
        private System.Windows.Forms.CheckBox cbAlertActive;
        private System.Windows.Forms.Label labSortBy;
        private System.Windows.Forms.ComboBox cmbSortColumn;
        private System.Windows.Forms.ComboBox cmbSortDirection;
        private System.Windows.Forms.Label labSortDirection;
        private System.Windows.Forms.RadioButton rdoDateRange;
        private PresentationControls.CheckBoxComboBox cmbTicketStatus;
        private DevExpress.XtraGrid.GridControl grdRows;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.BarButtonItem BtnCreateTicket;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.BarButtonItem BtnRefresh;
        private DevExpress.XtraBars.BarButtonItem BtnExportToExcel;
        private DevExpress.XtraBars.BarButtonItem BtnChart;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem MergeTemplate;
        private System.Windows.Forms.ToolStripMenuItem DesignatedFolder;
        private System.Windows.Forms.ToolStripMenuItem TicketDrivenFolders;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem OpenTemplate;
        private System.Windows.Forms.ToolStripMenuItem sendMergeEmail;
        private DevExpress.XtraBars.BarListItem repositoryItemMemoExEdit22;
        private DevExpress.XtraBars.BarStaticItem inspectionTypeList;
        private DevExpress.XtraBars.BarButtonItem BtnManageTickets;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private System.Windows.Forms.ComboBox cmbPriority;
        private Label labelPriority;
        private DevExpress.XtraBars.BarButtonItem BtnConfigureColumns;

        #region Windows Form Designer generated code

        /// <summary>
        /// Get things started
        /// </summary>
        public TicketListForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            PresentationControls.CheckBoxProperties checkBoxProperties1 = new PresentationControls.CheckBoxProperties();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TicketListForm));
            this.LoadFileContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OpenService = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenContact = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.MergeTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.DesignatedFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.TicketDrivenFolders = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.OpenTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMergeEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.grpList = new System.Windows.Forms.GroupBox();
            this.grdRows = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grpFilter = new System.Windows.Forms.GroupBox();
            this.cmbPriority = new System.Windows.Forms.ComboBox();
            this.cmbTicketStatus = new PresentationControls.CheckBoxComboBox();
            this.rdoDateRange = new System.Windows.Forms.RadioButton();
            this.cmbSortDirection = new System.Windows.Forms.ComboBox();
            this.labelPriority = new System.Windows.Forms.Label();
            this.labSortDirection = new System.Windows.Forms.Label();
            this.cmbSortColumn = new System.Windows.Forms.ComboBox();
            this.labSortBy = new System.Windows.Forms.Label();
            this.cbAlertActive = new System.Windows.Forms.CheckBox();
            this.labStartDateTo = new System.Windows.Forms.Label();
            this.labStartDateFrom = new System.Windows.Forms.Label();
            this.dtDateRangeTo = new System.Windows.Forms.DateTimePicker();
            this.dtDateRangeFrom = new System.Windows.Forms.DateTimePicker();
            this.cmbFilter = new System.Windows.Forms.ComboBox();
            this.labFilter = new System.Windows.Forms.Label();
            this.rdoDueDate = new System.Windows.Forms.RadioButton();
            this.rdoUrgency = new System.Windows.Forms.RadioButton();
            this.radPriority = new System.Windows.Forms.RadioButton();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.BtnCreateTicket = new DevExpress.XtraBars.BarButtonItem();
            this.BtnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.BtnExportToExcel = new DevExpress.XtraBars.BarButtonItem();
            this.BtnChart = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemMemoExEdit22 = new DevExpress.XtraBars.BarListItem();
            this.inspectionTypeList = new DevExpress.XtraBars.BarStaticItem();
            this.BtnManageTickets = new DevExpress.XtraBars.BarButtonItem();
            this.BtnConfigureColumns = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage2 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.LoadFileContext.SuspendLayout();
            this.grpList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.grpFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            this.SuspendLayout();
            // 
            // LoadFileContext
            // 
            this.LoadFileContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenService,
            this.OpenContact,
            this.toolStripMenuItem1,
            this.MergeTemplate});
            this.LoadFileContext.Name = "LoadFileContext";
            this.LoadFileContext.Size = new System.Drawing.Size(151, 76);
            // 
            // OpenService
            // 
            this.OpenService.Image = global::Resources.AppInfo.GetBitmapImage13();
            this.OpenService.Name = "OpenService";
            this.OpenService.Size = new System.Drawing.Size(150, 22);
            this.OpenService.Text = "Open Ticket";
            this.OpenService.Click += new System.EventHandler(this.doOpenTicket);
            // 
            // OpenContact
            // 
            this.OpenContact.Image = global::Resources.AppInfo.contact;
            this.OpenContact.Name = "OpenContact";
            this.OpenContact.Size = new System.Drawing.Size(150, 22);
            this.OpenContact.Text = "Open Contact";
            this.OpenContact.Click += new System.EventHandler(this.doShowCustomer);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(147, 6);
            // 
            // MergeTemplate
            // 
            this.MergeTemplate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DesignatedFolder,
            this.TicketDrivenFolders,
            this.toolStripMenuItem2,
            this.OpenTemplate,
            this.sendMergeEmail});
            this.MergeTemplate.Image = global::Resources.AppInfo.GetBitmapImage28();
            this.MergeTemplate.Name = "MergeTemplate";
            this.MergeTemplate.Size = new System.Drawing.Size(150, 22);
            this.MergeTemplate.Text = "Merge Template";
            this.MergeTemplate.Click += new System.EventHandler(this.dropDown_Click);
            // 
            // DesignatedFolder
            // 
            this.DesignatedFolder.Name = "DesignatedFolder";
            this.DesignatedFolder.Size = new System.Drawing.Size(160, 22);
            this.DesignatedFolder.Text = "Designated Folder";
            this.DesignatedFolder.Click += new System.EventHandler(this.doOpenMailMerge);
            // 
            // TicketDrivenFolders
            // 
            this.TicketDrivenFolders.Name = "TicketDrivenFolders";
            this.TicketDrivenFolders.Size = new System.Drawing.Size(160, 22);
            this.TicketDrivenFolders.Text = "Ticket Driven Folders";
            this.TicketDrivenFolders.Click += new System.EventHandler(this.doMailMergeAndOpen);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(157, 6);
            // 
            // OpenTemplate
            // 
            this.OpenTemplate.Name = "OpenTemplate";
            this.OpenTemplate.Size = new System.Drawing.Size(160, 22);
            this.OpenTemplate.Text = "Open Template";
            this.OpenTemplate.Click += new System.EventHandler(this.doOpenTemplate);
            // 
            // sendMergeEmail
            // 
            this.sendMergeEmail.Name = "sendMergeEmail";
            this.sendMergeEmail.Size = new System.Drawing.Size(160, 22);
            this.sendMergeEmail.Text = "Send Merge Email";
            this.sendMergeEmail.Click += new System.EventHandler(this.doOpenAndEmailTemplate);
            // 
            // grpList
            // 
            this.grpList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpList.Controls.Add(this.grdRows);
            this.grpList.Location = new System.Drawing.Point(9, 246);
            this.grpList.Name = "grpList";
            this.grpList.Size = new System.Drawing.Size(1012, 319);
            this.grpList.TabIndex = 1;
            this.grpList.TabStop = false;
            this.grpList.Text = "No records";
            // 
            // grdRows
            // 
            this.grdRows.ContextMenuStrip = this.LoadFileContext;
            this.grdRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdRows.Location = new System.Drawing.Point(3, 17);
            this.grdRows.MainView = this.gridView;
            this.grdRows.Name = "grdRows";
            this.grdRows.Size = new System.Drawing.Size(1006, 299);
            this.grdRows.TabIndex = 1;
            this.grdRows.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            this.grdRows.Click += new System.EventHandler(this.gridView_Click);
            // 
            // gridView
            // 
            this.gridView.GridControl = this.grdRows;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.True;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsBehavior.ReadOnly = true;
            this.gridView.OptionsDetail.EnableMasterViewMode = false;
            this.gridView.OptionsFind.AlwaysVisible = true;
            this.gridView.OptionsLayout.StoreAllOptions = true;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.OptionsView.WaitAnimationOptions = DevExpress.XtraEditors.WaitAnimationOptions.Indicator;
            this.gridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.DeterminePriorityRowColor);
            this.gridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView_RowStyle);
            this.gridView.DoubleClick += new System.EventHandler(this.gridView_DoubleClick);
            // 
            // grpFilter
            // 
            this.grpFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFilter.Controls.Add(this.cmbPriority);
            this.grpFilter.Controls.Add(this.cmbTicketStatus);
            this.grpFilter.Controls.Add(this.rdoDateRange);
            this.grpFilter.Controls.Add(this.cmbSortDirection);
            this.grpFilter.Controls.Add(this.labelPriority);
            this.grpFilter.Controls.Add(this.labSortDirection);
            this.grpFilter.Controls.Add(this.cmbSortColumn);
            this.grpFilter.Controls.Add(this.labSortBy);
            this.grpFilter.Controls.Add(this.cbAlertActive);
            this.grpFilter.Controls.Add(this.labStartDateTo);
            this.grpFilter.Controls.Add(this.labStartDateFrom);
            this.grpFilter.Controls.Add(this.dtDateRangeTo);
            this.grpFilter.Controls.Add(this.dtDateRangeFrom);
            this.grpFilter.Controls.Add(this.cmbFilter);
            this.grpFilter.Controls.Add(this.labFilter);
            this.grpFilter.Controls.Add(this.rdoDueDate);
            this.grpFilter.Controls.Add(this.rdoUrgency);
            this.grpFilter.Controls.Add(this.radPriority);
            this.grpFilter.Location = new System.Drawing.Point(12, 128);
            this.grpFilter.Name = "grpFilter";
            this.grpFilter.Size = new System.Drawing.Size(1012, 104);
            this.grpFilter.TabIndex = 2;
            this.grpFilter.TabStop = false;
            this.grpFilter.Text = "Filter Options";
            this.grpFilter.Enter += new System.EventHandler(this.doFormChanged);
            // 
            // cmbPriority
            // 
            this.cmbPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPriority.FormattingEnabled = true;
            this.cmbPriority.Location = new System.Drawing.Point(426, 46);
            this.cmbPriority.Name = "cmbPriority";
            this.cmbPriority.Size = new System.Drawing.Size(128, 21);
            this.cmbPriority.TabIndex = 15;
            this.cmbPriority.SelectedIndexChanged += new System.EventHandler(this.cmbPriority_SelectedIndexChanged);
            // 
            // cmbTicketStatus
            // 
            checkBoxProperties1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            checkBoxProperties1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbTicketStatus.CheckBoxProperties = checkBoxProperties1;
            this.cmbTicketStatus.DisplayMemberSingleItem = "";
            this.cmbTicketStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTicketStatus.FormattingEnabled = true;
            this.cmbTicketStatus.Location = new System.Drawing.Point(342, 18);
            this.cmbTicketStatus.Name = "cmbTicketStatus";
            this.cmbTicketStatus.Size = new System.Drawing.Size(212, 21);
            this.cmbTicketStatus.TabIndex = 14;
            this.cmbTicketStatus.DropDown += new System.EventHandler(this.cmbTicketStatus_DropDown);
            this.cmbTicketStatus.Click += new System.EventHandler(this.cmbTicketStatus_Click);
            // 
            // rdoDateRange
            // 
            this.rdoDateRange.AutoSize = true;
            this.rdoDateRange.Location = new System.Drawing.Point(276, 19);
            this.rdoDateRange.Name = "rdoDateRange";
            this.rdoDateRange.Size = new System.Drawing.Size(61, 17);
            this.rdoDateRange.TabIndex = 13;
            this.rdoDateRange.TabStop = true;
            this.rdoDateRange.Text = "Date";
            this.rdoDateRange.UseVisualStyleBackColor = true;
            // 
            // cmbSortDirection
            // 
            this.cmbSortDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSortDirection.FormattingEnabled = true;
            this.cmbSortDirection.Items.AddRange(new object[] {
            "All",
            "Yes",
            "No"});
            this.cmbSortDirection.Location = new System.Drawing.Point(270, 46);
            this.cmbSortDirection.Name = "cmbSortDirection";
            this.cmbSortDirection.Size = new System.Drawing.Size(99, 21);
            this.cmbSortDirection.TabIndex = 12;
            this.cmbSortDirection.SelectedIndexChanged += new System.EventHandler(this.cmbSortDirection_SelectedIndexChanged);
            // 
            // labelPriority
            // 
            this.labelPriority.AutoSize = true;
            this.labelPriority.Location = new System.Drawing.Point(375, 49);
            this.labelPriority.Name = "labelPriority";
            this.labelPriority.Size = new System.Drawing.Size(45, 13);
            this.labelPriority.TabIndex = 11;
            this.labelPriority.Text = "Priority:";
            // 
            // labSortDirection
            // 
            this.labSortDirection.AutoSize = true;
            this.labSortDirection.Location = new System.Drawing.Point(196, 49);
            this.labSortDirection.Name = "labSortDirection";
            this.labSortDirection.Size = new System.Drawing.Size(69, 13);
            this.labSortDirection.TabIndex = 11;
            this.labSortDirection.Text = "Sort Order:";
            // 
            // cmbSortColumn
            // 
            this.cmbSortColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSortColumn.FormattingEnabled = true;
            this.cmbSortColumn.Items.AddRange(new object[] {
            "All",
            "Yes",
            "No"});
            this.cmbSortColumn.Location = new System.Drawing.Point(88, 46);
            this.cmbSortColumn.Name = "cmbSortColumn";
            this.cmbSortColumn.Size = new System.Drawing.Size(99, 21);
            this.cmbSortColumn.TabIndex = 12;
            this.cmbSortColumn.SelectedIndexChanged += new System.EventHandler(this.cmbSortColumn_SelectedIndexChanged);
            // 
            // labSortBy
            // 
            this.labSortBy.AutoSize = true;
            this.labSortBy.Location = new System.Drawing.Point(10, 49);
            this.labSortBy.Name = "labSortBy";
            this.labSortBy.Size = new System.Drawing.Size(77, 13);
            this.labSortBy.TabIndex = 11;
            this.labSortBy.Text = "Sort By:";
            // 
            // cbAlertActive
            // 
            this.cbAlertActive.AutoSize = true;
            this.cbAlertActive.Location = new System.Drawing.Point(319, 77);
            this.cbAlertActive.Name = "cbAlertActive";
            this.cbAlertActive.Size = new System.Drawing.Size(90, 17);
            this.cbAlertActive.TabIndex = 10;
            this.cbAlertActive.Text = "Alert Active";
            this.cbAlertActive.UseVisualStyleBackColor = true;
            this.cbAlertActive.CheckedChanged += new System.EventHandler(this.cbAlertActive_CheckedChanged);
            // 
            // labStartDateTo
            // 
            this.labStartDateTo.AutoSize = true;
            this.labStartDateTo.Location = new System.Drawing.Point(193, 78);
            this.labStartDateTo.Name = "labStartDateTo";
            this.labStartDateTo.Size = new System.Drawing.Size(17, 13);
            this.labStartDateTo.TabIndex = 7;
            this.labStartDateTo.Text = "to";
            // 
            // labStartDateFrom
            // 
            this.labStartDateFrom.AutoSize = true;
            this.labStartDateFrom.Location = new System.Drawing.Point(10, 78);
            this.labStartDateFrom.Name = "labStartDateFrom";
            this.labStartDateFrom.Size = new System.Drawing.Size(68, 13);
            this.labStartDateFrom.TabIndex = 7;
            this.labStartDateFrom.Text = "Started:";
            // 
            // dtDateRangeTo
            // 
            this.dtDateRangeTo.CustomFormat = "MM/dd/yyyy";
            this.dtDateRangeTo.Enabled = false;
            this.dtDateRangeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtDateRangeTo.Location = new System.Drawing.Point(215, 75);
            this.dtDateRangeTo.Name = "dtDateRangeTo";
            this.dtDateRangeTo.Size = new System.Drawing.Size(98, 21);
            this.dtDateRangeTo.TabIndex = 6;
            // 
            // dtDateRangeFrom
            // 
            this.dtDateRangeFrom.CustomFormat = "MM/dd/yyyy";
            this.dtDateRangeFrom.Enabled = false;
            this.dtDateRangeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtDateRangeFrom.Location = new System.Drawing.Point(88, 75);
            this.dtDateRangeFrom.Name = "dtDateRangeFrom";
            this.dtDateRangeFrom.Size = new System.Drawing.Size(99, 21);
            this.dtDateRangeFrom.TabIndex = 5;
            // 
            // cmbFilter
            // 
            this.cmbFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFilter.FormattingEnabled = true;
            this.cmbFilter.Location = new System.Drawing.Point(836, 15);
            this.cmbFilter.Name = "cmbFilter";
            this.cmbFilter.Size = new System.Drawing.Size(170, 21);
            this.cmbFilter.Sorted = true;
            this.cmbFilter.TabIndex = 4;
            this.cmbFilter.SelectedIndexChanged += new System.EventHandler(this.cbFilter_SelectedIndexChanged);
            // 
            // labFilter
            // 
            this.labFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labFilter.AutoSize = true;
            this.labFilter.Location = new System.Drawing.Point(798, 20);
            this.labFilter.Name = "labFilter";
            this.labFilter.Size = new System.Drawing.Size(33, 13);
            this.labFilter.TabIndex = 2;
            this.labFilter.Text = "Status:";
            // 
            // rdoDueDate
            // 
            this.rdoDueDate.AutoSize = true;
            this.rdoDueDate.Location = new System.Drawing.Point(177, 19);
            this.rdoDueDate.Name = "rdoDueDate";
            this.rdoDueDate.Size = new System.Drawing.Size(86, 17);
            this.rdoDueDate.TabIndex = 0;
            this.rdoDueDate.Text = "Due Date";
            this.rdoDueDate.UseVisualStyleBackColor = true;
            this.rdoDueDate.Click += new System.EventHandler(this.rdoDueDate_Click);
            // 
            // rdoUrgency
            // 
            this.rdoUrgency.AutoSize = true;
            this.rdoUrgency.Checked = true;
            this.rdoUrgency.Location = new System.Drawing.Point(90, 19);
            this.rdoUrgency.Name = "rdoUrgency";
            this.rdoUrgency.Size = new System.Drawing.Size(80, 17);
            this.rdoUrgency.TabIndex = 0;
            this.rdoUrgency.TabStop = true;
            this.rdoUrgency.Text = "Urgency";
            this.rdoUrgency.UseVisualStyleBackColor = true;
            this.rdoUrgency.CheckedChanged += new System.EventHandler(this.radUrgency_CheckedChanged);
            this.rdoUrgency.Click += new System.EventHandler(this.rdoUrgency_Click);
            // 
            // radPriority
            // 
            this.radPriority.AutoSize = true;
            this.radPriority.Location = new System.Drawing.Point(18, 19);
            this.radPriority.Name = "radPriority";
            this.radPriority.Size = new System.Drawing.Size(65, 17);
            this.radPriority.TabIndex = 0;
            this.radPriority.Text = "To";
            this.radPriority.UseVisualStyleBackColor = true;
            this.radPriority.CheckedChanged += new System.EventHandler(this.radPriority_CheckedChanged);
            this.radPriority.Click += new System.EventHandler(this.radPriority_Click);
            // 
            // ribbonControl
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.BtnCreateTicket,
            this.BtnRefresh,
            this.BtnExportToExcel,
            this.BtnChart,
            this.repositoryItemMemoExEdit22,
            this.inspectionTypeList,
            this.BtnManageTickets,
            this.BtnConfigureColumns});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 9;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage2});
            this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.MacOffice;
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowCategoryInCaption = false;
            this.ribbonControl.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl.ShowQatLocationSelector = false;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(1027, 122);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // BtnCreateTicket
            // 
            this.BtnCreateTicket.Caption = "Create Ticket";
            this.BtnCreateTicket.Id = 1;
            this.BtnCreateTicket.ImageOptions.Image = global::Resources.AppInfo.GetBitmapImage30();
            this.BtnCreateTicket.ImageOptions.LargeImage = global::Resources.AppInfo.GetBitmapImage30();
            this.BtnCreateTicket.Name = "BtnCreateTicket";
            this.BtnCreateTicket.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CreateNewTicketClicked);
            // 
            // BtnRefresh
            // 
            this.BtnRefresh.Caption = "Refresh";
            this.BtnRefresh.Id = 2;
            this.BtnRefresh.ImageOptions.Image = global::Resources.AppInfo.GetBitmapImage36();
            this.BtnRefresh.ImageOptions.LargeImage = global::Resources.AppInfo.GetBitmapImage36();
            this.BtnRefresh.Name = "BtnRefresh";
            this.BtnRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doRefreshClick);
            // 
            // BtnExportToExcel
            // 
            this.BtnExportToExcel.Caption = "Export To Excel";
            this.BtnExportToExcel.Id = 3;
            this.BtnExportToExcel.ImageOptions.Image = global::Resources.AppInfo.GetBitmapImage17();
            this.BtnExportToExcel.ImageOptions.LargeImage = global::Resources.AppInfo.GetBitmapImage17();
            this.BtnExportToExcel.Name = "BtnExportToExcel";
            this.BtnExportToExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doExportToExcelClick);
            // 
            // BtnChart
            // 
            this.BtnChart.Caption = "Chart";
            this.BtnChart.Id = 4;
            this.BtnChart.ImageOptions.Image = global::Resources.AppInfo.GetBitmapImage11();
            this.BtnChart.ImageOptions.LargeImage = global::Resources.AppInfo.GetBitmapImage11();
            this.BtnChart.Name = "BtnChart";
            this.BtnChart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doShowChartClick);
            // 
            // repositoryItemMemoExEdit22
            // 
            this.repositoryItemMemoExEdit22.Caption = "repositoryItemMemoExEdit22";
            this.repositoryItemMemoExEdit22.Id = 5;
            this.repositoryItemMemoExEdit22.Name = "repositoryItemMemoExEdit22";
            // 
            // inspectionTypeList
            // 
            this.inspectionTypeList.Caption = resources.GetString("inspectionTypeList.Caption");
            this.inspectionTypeList.Id = 6;
            this.inspectionTypeList.Name = "inspectionTypeList";
            // 
            // BtnManageTickets
            // 
            this.BtnManageTickets.Caption = "Configure Columns";
            this.BtnManageTickets.Id = 7;
            this.BtnManageTickets.ImageOptions.Image = global::Resources.AppInfo.GetBitmapImage12();
            this.BtnManageTickets.ImageOptions.LargeImage = global::Resources.AppInfo.GetBitmapImage12();
            this.BtnManageTickets.Name = "BtnManageTickets";
            this.BtnManageTickets.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doManageTickets);
            // 
            // BtnConfigureColumns
            // 
            this.BtnConfigureColumns.Caption = "Configure Columns";
            this.BtnConfigureColumns.Id = 8;
            this.BtnConfigureColumns.ImageOptions.Image = global::Resources.AppInfo.GetBitmapImage12();
            this.BtnConfigureColumns.ImageOptions.LargeImage = global::Resources.AppInfo.GetBitmapImage12();
            this.BtnConfigureColumns.Name = "BtnConfigureColumns";
            this.BtnConfigureColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doConfigureTicketTrackerColumns);
            // 
            // ribbonPage2
            // 
            this.ribbonPage2.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup3,
            this.ribbonPageGroup2,
            this.ribbonPageGroup4});
            this.ribbonPage2.Name = "ribbonPage2";
            this.ribbonPage2.Text = "Setup";
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.ItemLinks.Add(this.BtnCreateTicket);
            this.ribbonPageGroup3.ItemLinks.Add(this.BtnRefresh);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.Text = "Configure Tickets";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.BtnExportToExcel);
            this.ribbonPageGroup2.ItemLinks.Add(this.BtnChart);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "Add";
            // 
            // ribbonPageGroup4
            // 
            this.ribbonPageGroup4.ItemLinks.Add(this.BtnConfigureColumns);
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.Text = "Options";
            // 
            // TicketListForm
            // 
            this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1027, 577);
            this.Controls.Add(this.grpFilter);
            this.Controls.Add(this.grpList);
            this.Controls.Add(this.ribbonControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TicketListForm";
            this.Ribbon = this.ribbonControl;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Tickets";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.this_Closing);
            this.Load += new System.EventHandler(this.this_Load);
            this.LoadFileContext.ResumeLayout(false);
            this.grpList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.grpFilter.ResumeLayout(false);
            this.grpFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
