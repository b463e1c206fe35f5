namespace GALVONIX
{
    public partial class AdminSettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminSettingsForm));
            this.mainTabs = new System.Windows.Forms.TabControl();
            this.generalTab = new System.Windows.Forms.TabPage();
            this.titleGroup = new System.Windows.Forms.GroupBox();
            this.ticketWebAPIPasscodeTextBox = new System.Windows.Forms.TextBox();
            this.tooltipLabel = new System.Windows.Forms.Label();
            this.ticketWebAPIURLTextBox = new System.Windows.Forms.TextBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.formGroup = new System.Windows.Forms.GroupBox();
            this.formLabel = new System.Windows.Forms.Label();
            this.ticketSystemCombo = new System.Windows.Forms.ComboBox();
            this.displayTab = new System.Windows.Forms.TabPage();
            this.reportGroup = new System.Windows.Forms.GroupBox();
            this.promptForInvoiceCheck = new System.Windows.Forms.CheckBox();
            this.categoryGroup = new System.Windows.Forms.GroupBox();
            this.notifyOwnersByEmailCheck = new System.Windows.Forms.CheckBox();
            this.licenseGroup = new System.Windows.Forms.GroupBox();
            this.historyEntryTypeCombo = new System.Windows.Forms.ComboBox();
            this.priorityLabel = new System.Windows.Forms.Label();
            this.recordHistoryCheck = new System.Windows.Forms.CheckBox();
            this.optionsGroup = new System.Windows.Forms.GroupBox();
            this.activityTypeCombo = new System.Windows.Forms.ComboBox();
            this.sortOrderLabel = new System.Windows.Forms.Label();
            this.enableAlarmCheck = new System.Windows.Forms.CheckBox();
            this.alarmDurationNumeric = new System.Windows.Forms.NumericUpDown();
            this.alarmDurationUnitsLabel = new System.Windows.Forms.Label();
            this.sortLabel = new System.Windows.Forms.Label();
            this.pathGroup = new System.Windows.Forms.GroupBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.pathTextBox = new System.Windows.Forms.TextBox();
            this.defaultPathRadio = new System.Windows.Forms.RadioButton();
            this.customPathRadio = new System.Windows.Forms.RadioButton();
            this.pathLabel = new System.Windows.Forms.Label();
            this.sizeGroup = new System.Windows.Forms.GroupBox();
            this.teamStatusLabel = new System.Windows.Forms.Label();
            this.editLayoutButton = new DevExpress.XtraEditors.SimpleButton();
            this.categoryCombo = new System.Windows.Forms.ComboBox();
            this.defaultPriorityCombo = new System.Windows.Forms.ComboBox();
            this.categoryLabel = new System.Windows.Forms.Label();
            this.defaultPriorityLabel = new System.Windows.Forms.Label();
            this.priorityColorsButton = new System.Windows.Forms.Button();
            this.layoutLabel = new System.Windows.Forms.Label();
            this.ticketIgnoreValueNumeric = new System.Windows.Forms.NumericUpDown();
            this.heightLabel = new System.Windows.Forms.Label();
            this.ticketMinimumDurationNumeric = new System.Windows.Forms.NumericUpDown();
            this.widthLabel = new System.Windows.Forms.Label();
            this.gridTab = new System.Windows.Forms.TabPage();
            this.displayQueueAlertCheck = new System.Windows.Forms.CheckBox();
            this.playAlertSoundCheck = new System.Windows.Forms.CheckBox();
            this.openQueueAutomaticallyCheck = new System.Windows.Forms.CheckBox();
            this.layoutTab = new System.Windows.Forms.TabPage();
            this.layoutGroup = new System.Windows.Forms.GroupBox();
            this.separatorLabel = new System.Windows.Forms.Label();
            this.columnsLabel = new System.Windows.Forms.Label();
            this.lmirDescriptionRequiredCheck = new System.Windows.Forms.CheckBox();
            this.lmirCompanyRequiredCheck = new System.Windows.Forms.CheckBox();
            this.lmirEmailRequiredCheck = new System.Windows.Forms.CheckBox();
            this.lmirNameRequiredCheck = new System.Windows.Forms.CheckBox();
            this.lmirDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.fontLabel = new System.Windows.Forms.Label();
            this.lmirCompanyTextBox = new System.Windows.Forms.TextBox();
            this.colorLabel = new System.Windows.Forms.Label();
            this.lmirEmailTextBox = new System.Windows.Forms.TextBox();
            this.iconLabel = new System.Windows.Forms.Label();
            this.lmirNameTextBox = new System.Windows.Forms.TextBox();
            this.layoutNameLabel = new System.Windows.Forms.Label();
            this.teamTab = new System.Windows.Forms.TabPage();
            this.statusUpdatePromptDurationNumeric = new System.Windows.Forms.NumericUpDown();
            this.teamSelectCombo = new System.Windows.Forms.ComboBox();
            this.statusUpdatePromptDurationUnitsLabel = new System.Windows.Forms.Label();
            this.teamNoteLabel = new System.Windows.Forms.Label();
            this.teamSelectLabel = new System.Windows.Forms.Label();
            this.formsTab = new System.Windows.Forms.TabPage();
            this.formsGroup = new DevExpress.XtraEditors.GroupControl();
            this.formsGrid = new DevExpress.XtraGrid.GridControl();
            this.formsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.nameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.nameEditor = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.valueColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.valueEditor = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.formsHintLabel = new DevExpress.XtraEditors.LabelControl();
            this.editTemplateButton = new DevExpress.XtraEditors.SimpleButton();
            this.logoTab = new System.Windows.Forms.TabPage();
            this.licenseInfoTextBox = new System.Windows.Forms.TextBox();
            this.ownerTextBox = new System.Windows.Forms.TextBox();
            this.licenseInfoLabel = new System.Windows.Forms.Label();
            this.licenseTextBox = new System.Windows.Forms.TextBox();
            this.ownerLabel = new System.Windows.Forms.Label();
            this.logoLabel = new System.Windows.Forms.Label();
            this.logoPicture = new System.Windows.Forms.PictureBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.mainTabs.SuspendLayout();
            this.generalTab.SuspendLayout();
            this.titleGroup.SuspendLayout();
            this.formGroup.SuspendLayout();
            this.displayTab.SuspendLayout();
            this.reportGroup.SuspendLayout();
            this.categoryGroup.SuspendLayout();
            this.licenseGroup.SuspendLayout();
            this.optionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alarmDurationNumeric)).BeginInit();
            this.pathGroup.SuspendLayout();
            this.sizeGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ticketIgnoreValueNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ticketMinimumDurationNumeric)).BeginInit();
            this.gridTab.SuspendLayout();
            this.layoutTab.SuspendLayout();
            this.layoutGroup.SuspendLayout();
            this.teamTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusUpdatePromptDurationNumeric)).BeginInit();
            this.formsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formsGroup)).BeginInit();
            this.formsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            this.logoTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTabs
            // 
            this.mainTabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTabs.Controls.Add(this.generalTab);
            this.mainTabs.Controls.Add(this.displayTab);
            this.mainTabs.Controls.Add(this.gridTab);
            this.mainTabs.Controls.Add(this.layoutTab);
            this.mainTabs.Controls.Add(this.teamTab);
            this.mainTabs.Controls.Add(this.formsTab);
            this.mainTabs.Controls.Add(this.logoTab);
            this.mainTabs.Location = new System.Drawing.Point(8, 33);
            this.mainTabs.Name = "mainTabs";
            this.mainTabs.SelectedIndex = 0;
            this.mainTabs.Size = new System.Drawing.Size(561, 539);
            this.mainTabs.TabIndex = 0;
            // 
            // generalTab
            // 
            this.generalTab.AutoScroll = true;
            this.generalTab.BackColor = System.Drawing.SystemColors.Control;
            this.generalTab.Controls.Add(this.titleGroup);
            this.generalTab.Controls.Add(this.formGroup);
            this.generalTab.ForeColor = System.Drawing.SystemColors.ControlText;
            this.generalTab.Location = new System.Drawing.Point(4, 22);
            this.generalTab.Name = "generalTab";
            this.generalTab.Padding = new System.Windows.Forms.Padding(3);
            this.generalTab.Size = new System.Drawing.Size(553, 513);
            this.generalTab.TabIndex = 0;
            this.generalTab.Text = "General";
            // 
            // titleGroup
            // 
            this.titleGroup.Controls.Add(this.ticketWebAPIPasscodeTextBox);
            this.titleGroup.Controls.Add(this.tooltipLabel);
            this.titleGroup.Controls.Add(this.ticketWebAPIURLTextBox);
            this.titleGroup.Controls.Add(this.titleLabel);
            this.titleGroup.Location = new System.Drawing.Point(6, 87);
            this.titleGroup.Name = "titleGroup";
            this.titleGroup.Size = new System.Drawing.Size(527, 122);
            this.titleGroup.TabIndex = 8;
            this.titleGroup.TabStop = false;
            this.titleGroup.Text = "Title";
            // 
            // ticketWebAPIPasscodeTextBox
            // 
            this.ticketWebAPIPasscodeTextBox.Location = new System.Drawing.Point(9, 85);
            this.ticketWebAPIPasscodeTextBox.Name = "ticketWebAPIPasscodeTextBox";
            this.ticketWebAPIPasscodeTextBox.PasswordChar = '*';
            this.ticketWebAPIPasscodeTextBox.Size = new System.Drawing.Size(501, 21);
            this.ticketWebAPIPasscodeTextBox.TabIndex = 1;
            // 
            // tooltipLabel
            // 
            this.tooltipLabel.AutoSize = true;
            this.tooltipLabel.Location = new System.Drawing.Point(6, 69);
            this.tooltipLabel.Name = "tooltipLabel";
            this.tooltipLabel.Size = new System.Drawing.Size(143, 13);
            this.tooltipLabel.TabIndex = 0;
            this.tooltipLabel.Text = "Tooltip:";
            // 
            // ticketWebAPIURLTextBox
            // 
            this.ticketWebAPIURLTextBox.Location = new System.Drawing.Point(9, 40);
            this.ticketWebAPIURLTextBox.Name = "ticketWebAPIURLTextBox";
            this.ticketWebAPIURLTextBox.Size = new System.Drawing.Size(501, 21);
            this.ticketWebAPIURLTextBox.TabIndex = 1;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Location = new System.Drawing.Point(6, 24);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(317, 13);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Title:";
            // 
            // formGroup
            // 
            this.formGroup.Controls.Add(this.formLabel);
            this.formGroup.Controls.Add(this.ticketSystemCombo);
            this.formGroup.Location = new System.Drawing.Point(6, 6);
            this.formGroup.Name = "formGroup";
            this.formGroup.Size = new System.Drawing.Size(527, 75);
            this.formGroup.TabIndex = 7;
            this.formGroup.TabStop = false;
            this.formGroup.Text = "Form";
            // 
            // formLabel
            // 
            this.formLabel.AutoSize = true;
            this.formLabel.Location = new System.Drawing.Point(6, 25);
            this.formLabel.Name = "formLabel";
            this.formLabel.Size = new System.Drawing.Size(348, 13);
            this.formLabel.TabIndex = 5;
            this.formLabel.Text = "Form:";
            // 
            // ticketSystemCombo
            // 
            this.ticketSystemCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ticketSystemCombo.FormattingEnabled = true;
            this.ticketSystemCombo.Items.AddRange(new object[] {
            "Parachute",
            "LMIR"});
            this.ticketSystemCombo.Location = new System.Drawing.Point(9, 43);
            this.ticketSystemCombo.Name = "ticketSystemCombo";
            this.ticketSystemCombo.Size = new System.Drawing.Size(180, 21);
            this.ticketSystemCombo.TabIndex = 6;
            // 
            // displayTab
            // 
            this.displayTab.AutoScroll = true;
            this.displayTab.BackColor = System.Drawing.SystemColors.Control;
            this.displayTab.Controls.Add(this.reportGroup);
            this.displayTab.Controls.Add(this.categoryGroup);
            this.displayTab.Controls.Add(this.licenseGroup);
            this.displayTab.Controls.Add(this.optionsGroup);
            this.displayTab.Controls.Add(this.pathGroup);
            this.displayTab.Controls.Add(this.sizeGroup);
            this.displayTab.ForeColor = System.Drawing.SystemColors.ControlText;
            this.displayTab.Location = new System.Drawing.Point(4, 22);
            this.displayTab.Name = "displayTab";
            this.displayTab.Padding = new System.Windows.Forms.Padding(3);
            this.displayTab.Size = new System.Drawing.Size(553, 513);
            this.displayTab.TabIndex = 1;
            this.displayTab.Text = "Display";
            // 
            // reportGroup
            // 
            this.reportGroup.Controls.Add(this.promptForInvoiceCheck);
            this.reportGroup.Location = new System.Drawing.Point(6, 608);
            this.reportGroup.Name = "reportGroup";
            this.reportGroup.Size = new System.Drawing.Size(527, 56);
            this.reportGroup.TabIndex = 8;
            this.reportGroup.TabStop = false;
            this.reportGroup.Text = "Report";
            // 
            // promptForInvoiceCheck
            // 
            this.promptForInvoiceCheck.AutoSize = true;
            this.promptForInvoiceCheck.Location = new System.Drawing.Point(31, 24);
            this.promptForInvoiceCheck.Name = "promptForInvoiceCheck";
            this.promptForInvoiceCheck.Size = new System.Drawing.Size(326, 17);
            this.promptForInvoiceCheck.TabIndex = 0;
            this.promptForInvoiceCheck.Text = "Enable reporting";
            this.promptForInvoiceCheck.UseVisualStyleBackColor = true;
            // 
            // categoryGroup
            // 
            this.categoryGroup.Controls.Add(this.notifyOwnersByEmailCheck);
            this.categoryGroup.Location = new System.Drawing.Point(6, 546);
            this.categoryGroup.Name = "categoryGroup";
            this.categoryGroup.Size = new System.Drawing.Size(527, 56);
            this.categoryGroup.TabIndex = 4;
            this.categoryGroup.TabStop = false;
            this.categoryGroup.Text = "Category";
            // 
            // notifyOwnersByEmailCheck
            // 
            this.notifyOwnersByEmailCheck.AutoSize = true;
            this.notifyOwnersByEmailCheck.Location = new System.Drawing.Point(31, 24);
            this.notifyOwnersByEmailCheck.Name = "notifyOwnersByEmailCheck";
            this.notifyOwnersByEmailCheck.Size = new System.Drawing.Size(356, 17);
            this.notifyOwnersByEmailCheck.TabIndex = 0;
            this.notifyOwnersByEmailCheck.Text = "Enable categories";
            this.notifyOwnersByEmailCheck.UseVisualStyleBackColor = true;
            // 
            // licenseGroup
            // 
            this.licenseGroup.Controls.Add(this.historyEntryTypeCombo);
            this.licenseGroup.Controls.Add(this.priorityLabel);
            this.licenseGroup.Controls.Add(this.recordHistoryCheck);
            this.licenseGroup.Location = new System.Drawing.Point(6, 463);
            this.licenseGroup.Name = "licenseGroup";
            this.licenseGroup.Size = new System.Drawing.Size(527, 77);
            this.licenseGroup.TabIndex = 3;
            this.licenseGroup.TabStop = false;
            this.licenseGroup.Text = "License";
            // 
            // historyEntryTypeCombo
            // 
            this.historyEntryTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.historyEntryTypeCombo.FormattingEnabled = true;
            this.historyEntryTypeCombo.Location = new System.Drawing.Point(113, 43);
            this.historyEntryTypeCombo.Name = "historyEntryTypeCombo";
            this.historyEntryTypeCombo.Size = new System.Drawing.Size(199, 21);
            this.historyEntryTypeCombo.Sorted = true;
            this.historyEntryTypeCombo.TabIndex = 7;
            // 
            // priorityLabel
            // 
            this.priorityLabel.AutoSize = true;
            this.priorityLabel.Location = new System.Drawing.Point(28, 47);
            this.priorityLabel.Name = "priorityLabel";
            this.priorityLabel.Size = new System.Drawing.Size(72, 13);
            this.priorityLabel.TabIndex = 6;
            this.priorityLabel.Text = "Priority:";
            // 
            // recordHistoryCheck
            // 
            this.recordHistoryCheck.AutoSize = true;
            this.recordHistoryCheck.Location = new System.Drawing.Point(31, 20);
            this.recordHistoryCheck.Name = "recordHistoryCheck";
            this.recordHistoryCheck.Size = new System.Drawing.Size(275, 17);
            this.recordHistoryCheck.TabIndex = 0;
            this.recordHistoryCheck.Text = "Show logo";
            this.recordHistoryCheck.UseVisualStyleBackColor = true;
            // 
            // optionsGroup
            // 
            this.optionsGroup.Controls.Add(this.activityTypeCombo);
            this.optionsGroup.Controls.Add(this.sortOrderLabel);
            this.optionsGroup.Controls.Add(this.enableAlarmCheck);
            this.optionsGroup.Controls.Add(this.alarmDurationNumeric);
            this.optionsGroup.Controls.Add(this.alarmDurationUnitsLabel);
            this.optionsGroup.Controls.Add(this.sortLabel);
            this.optionsGroup.Location = new System.Drawing.Point(6, 351);
            this.optionsGroup.Name = "optionsGroup";
            this.optionsGroup.Size = new System.Drawing.Size(527, 106);
            this.optionsGroup.TabIndex = 2;
            this.optionsGroup.TabStop = false;
            this.optionsGroup.Text = "Options";
            // 
            // activityTypeCombo
            // 
            this.activityTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.activityTypeCombo.FormattingEnabled = true;
            this.activityTypeCombo.Location = new System.Drawing.Point(113, 19);
            this.activityTypeCombo.Name = "activityTypeCombo";
            this.activityTypeCombo.Size = new System.Drawing.Size(199, 21);
            this.activityTypeCombo.Sorted = true;
            this.activityTypeCombo.TabIndex = 7;
            // 
            // sortOrderLabel
            // 
            this.sortOrderLabel.AutoSize = true;
            this.sortOrderLabel.Location = new System.Drawing.Point(28, 23);
            this.sortOrderLabel.Name = "sortOrderLabel";
            this.sortOrderLabel.Size = new System.Drawing.Size(74, 13);
            this.sortOrderLabel.TabIndex = 6;
            this.sortOrderLabel.Text = "Sort order:";
            // 
            // enableAlarmCheck
            // 
            this.enableAlarmCheck.AutoSize = true;
            this.enableAlarmCheck.Location = new System.Drawing.Point(29, 51);
            this.enableAlarmCheck.Name = "enableAlarmCheck";
            this.enableAlarmCheck.Size = new System.Drawing.Size(125, 17);
            this.enableAlarmCheck.TabIndex = 5;
            this.enableAlarmCheck.Text = "Save automatically";
            this.enableAlarmCheck.UseVisualStyleBackColor = true;
            // 
            // alarmDurationNumeric
            // 
            this.alarmDurationNumeric.Location = new System.Drawing.Point(113, 72);
            this.alarmDurationNumeric.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.alarmDurationNumeric.Name = "alarmDurationNumeric";
            this.alarmDurationNumeric.Size = new System.Drawing.Size(59, 21);
            this.alarmDurationNumeric.TabIndex = 4;
            // 
            // alarmDurationUnitsLabel
            // 
            this.alarmDurationUnitsLabel.AutoSize = true;
            this.alarmDurationUnitsLabel.Location = new System.Drawing.Point(178, 74);
            this.alarmDurationUnitsLabel.Name = "alarmDurationUnitsLabel";
            this.alarmDurationUnitsLabel.Size = new System.Drawing.Size(44, 13);
            this.alarmDurationUnitsLabel.TabIndex = 3;
            this.alarmDurationUnitsLabel.Text = "units";
            // 
            // sortLabel
            // 
            this.sortLabel.AutoSize = true;
            this.sortLabel.Location = new System.Drawing.Point(28, 74);
            this.sortLabel.Name = "sortLabel";
            this.sortLabel.Size = new System.Drawing.Size(82, 13);
            this.sortLabel.TabIndex = 3;
            this.sortLabel.Text = "Sort by:";
            // 
            // pathGroup
            // 
            this.pathGroup.Controls.Add(this.browseButton);
            this.pathGroup.Controls.Add(this.pathTextBox);
            this.pathGroup.Controls.Add(this.defaultPathRadio);
            this.pathGroup.Controls.Add(this.customPathRadio);
            this.pathGroup.Controls.Add(this.pathLabel);
            this.pathGroup.Location = new System.Drawing.Point(6, 245);
            this.pathGroup.Name = "pathGroup";
            this.pathGroup.Size = new System.Drawing.Size(527, 100);
            this.pathGroup.TabIndex = 1;
            this.pathGroup.TabStop = false;
            this.pathGroup.Text = "Path";
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(491, 64);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(30, 23);
            this.browseButton.TabIndex = 4;
            this.browseButton.Text = "...";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.OnIgnoredEvent);
            // 
            // pathTextBox
            // 
            this.pathTextBox.Location = new System.Drawing.Point(123, 66);
            this.pathTextBox.Name = "pathTextBox";
            this.pathTextBox.Size = new System.Drawing.Size(362, 21);
            this.pathTextBox.TabIndex = 3;
            // 
            // defaultPathRadio
            // 
            this.defaultPathRadio.AutoSize = true;
            this.defaultPathRadio.Location = new System.Drawing.Point(23, 67);
            this.defaultPathRadio.Name = "defaultPathRadio";
            this.defaultPathRadio.Size = new System.Drawing.Size(96, 17);
            this.defaultPathRadio.TabIndex = 2;
            this.defaultPathRadio.Text = "Default path";
            this.defaultPathRadio.UseVisualStyleBackColor = true;
            // 
            // customPathRadio
            // 
            this.customPathRadio.AutoSize = true;
            this.customPathRadio.Checked = true;
            this.customPathRadio.Location = new System.Drawing.Point(23, 44);
            this.customPathRadio.Name = "customPathRadio";
            this.customPathRadio.Size = new System.Drawing.Size(223, 17);
            this.customPathRadio.TabIndex = 1;
            this.customPathRadio.TabStop = true;
            this.customPathRadio.Text = "Custom path";
            this.customPathRadio.UseVisualStyleBackColor = true;
            // 
            // pathLabel
            // 
            this.pathLabel.AutoSize = true;
            this.pathLabel.Location = new System.Drawing.Point(20, 25);
            this.pathLabel.Name = "pathLabel";
            this.pathLabel.Size = new System.Drawing.Size(299, 13);
            this.pathLabel.TabIndex = 0;
            this.pathLabel.Text = "Save path:";
            // 
            // sizeGroup
            // 
            this.sizeGroup.Controls.Add(this.teamStatusLabel);
            this.sizeGroup.Controls.Add(this.editLayoutButton);
            this.sizeGroup.Controls.Add(this.categoryCombo);
            this.sizeGroup.Controls.Add(this.defaultPriorityCombo);
            this.sizeGroup.Controls.Add(this.categoryLabel);
            this.sizeGroup.Controls.Add(this.defaultPriorityLabel);
            this.sizeGroup.Controls.Add(this.priorityColorsButton);
            this.sizeGroup.Controls.Add(this.layoutLabel);
            this.sizeGroup.Controls.Add(this.ticketIgnoreValueNumeric);
            this.sizeGroup.Controls.Add(this.heightLabel);
            this.sizeGroup.Controls.Add(this.ticketMinimumDurationNumeric);
            this.sizeGroup.Controls.Add(this.widthLabel);
            this.sizeGroup.Location = new System.Drawing.Point(6, 6);
            this.sizeGroup.Name = "sizeGroup";
            this.sizeGroup.Size = new System.Drawing.Size(527, 233);
            this.sizeGroup.TabIndex = 0;
            this.sizeGroup.TabStop = false;
            this.sizeGroup.Text = "Size";
            // 
            // teamStatusLabel
            // 
            this.teamStatusLabel.AutoSize = true;
            this.teamStatusLabel.Location = new System.Drawing.Point(107, 192);
            this.teamStatusLabel.Name = "teamStatusLabel";
            this.teamStatusLabel.Size = new System.Drawing.Size(107, 13);
            this.teamStatusLabel.TabIndex = 8;
            this.teamStatusLabel.Text = "Status";
            // 
            // editLayoutButton
            // 
            this.editLayoutButton.Location = new System.Drawing.Point(106, 208);
            this.editLayoutButton.Name = "editLayoutButton";
            this.editLayoutButton.Size = new System.Drawing.Size(75, 23);
            this.editLayoutButton.TabIndex = 7;
            this.editLayoutButton.Text = "Edit...";
            this.editLayoutButton.Click += new System.EventHandler(this.EditLayout);
            // 
            // categoryCombo
            // 
            this.categoryCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoryCombo.FormattingEnabled = true;
            this.categoryCombo.Location = new System.Drawing.Point(22, 122);
            this.categoryCombo.Name = "categoryCombo";
            this.categoryCombo.Size = new System.Drawing.Size(200, 21);
            this.categoryCombo.Sorted = true;
            this.categoryCombo.TabIndex = 6;
            // 
            // defaultPriorityCombo
            // 
            this.defaultPriorityCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.defaultPriorityCombo.FormattingEnabled = true;
            this.defaultPriorityCombo.Location = new System.Drawing.Point(23, 164);
            this.defaultPriorityCombo.Name = "defaultPriorityCombo";
            this.defaultPriorityCombo.Size = new System.Drawing.Size(199, 21);
            this.defaultPriorityCombo.TabIndex = 5;
            // 
            // categoryLabel
            // 
            this.categoryLabel.AutoSize = true;
            this.categoryLabel.Location = new System.Drawing.Point(20, 106);
            this.categoryLabel.Name = "categoryLabel";
            this.categoryLabel.Size = new System.Drawing.Size(90, 13);
            this.categoryLabel.TabIndex = 4;
            this.categoryLabel.Text = "Category:";
            // 
            // defaultPriorityLabel
            // 
            this.defaultPriorityLabel.AutoSize = true;
            this.defaultPriorityLabel.Location = new System.Drawing.Point(20, 146);
            this.defaultPriorityLabel.Name = "defaultPriorityLabel";
            this.defaultPriorityLabel.Size = new System.Drawing.Size(79, 13);
            this.defaultPriorityLabel.TabIndex = 4;
            this.defaultPriorityLabel.Text = "Team:";
            // 
            // priorityColorsButton
            // 
            this.priorityColorsButton.Location = new System.Drawing.Point(20, 208);
            this.priorityColorsButton.Name = "priorityColorsButton";
            this.priorityColorsButton.Size = new System.Drawing.Size(80, 23);
            this.priorityColorsButton.TabIndex = 3;
            this.priorityColorsButton.Text = "Colors...";
            this.priorityColorsButton.UseVisualStyleBackColor = true;
            this.priorityColorsButton.Click += new System.EventHandler(this.EditPriorityColors);
            // 
            // layoutLabel
            // 
            this.layoutLabel.AutoSize = true;
            this.layoutLabel.Location = new System.Drawing.Point(17, 192);
            this.layoutLabel.Name = "layoutLabel";
            this.layoutLabel.Size = new System.Drawing.Size(74, 13);
            this.layoutLabel.TabIndex = 2;
            this.layoutLabel.Text = "Layout:";
            // 
            // ticketIgnoreValueNumeric
            // 
            this.ticketIgnoreValueNumeric.DecimalPlaces = 1;
            this.ticketIgnoreValueNumeric.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.ticketIgnoreValueNumeric.Location = new System.Drawing.Point(23, 79);
            this.ticketIgnoreValueNumeric.Name = "ticketIgnoreValueNumeric";
            this.ticketIgnoreValueNumeric.Size = new System.Drawing.Size(78, 21);
            this.ticketIgnoreValueNumeric.TabIndex = 1;
            // 
            // heightLabel
            // 
            this.heightLabel.AutoSize = true;
            this.heightLabel.Location = new System.Drawing.Point(20, 63);
            this.heightLabel.Name = "heightLabel";
            this.heightLabel.Size = new System.Drawing.Size(424, 13);
            this.heightLabel.TabIndex = 0;
            this.heightLabel.Text = "Height:";
            // 
            // ticketMinimumDurationNumeric
            // 
            this.ticketMinimumDurationNumeric.DecimalPlaces = 1;
            this.ticketMinimumDurationNumeric.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.ticketMinimumDurationNumeric.Location = new System.Drawing.Point(23, 35);
            this.ticketMinimumDurationNumeric.Name = "ticketMinimumDurationNumeric";
            this.ticketMinimumDurationNumeric.Size = new System.Drawing.Size(78, 21);
            this.ticketMinimumDurationNumeric.TabIndex = 1;
            // 
            // widthLabel
            // 
            this.widthLabel.AutoSize = true;
            this.widthLabel.Location = new System.Drawing.Point(19, 19);
            this.widthLabel.Name = "widthLabel";
            this.widthLabel.Size = new System.Drawing.Size(169, 13);
            this.widthLabel.TabIndex = 0;
            this.widthLabel.Text = "Width:";
            // 
            // gridTab
            // 
            this.gridTab.BackColor = System.Drawing.SystemColors.Control;
            this.gridTab.Controls.Add(this.displayQueueAlertCheck);
            this.gridTab.Controls.Add(this.playAlertSoundCheck);
            this.gridTab.Controls.Add(this.openQueueAutomaticallyCheck);
            this.gridTab.Location = new System.Drawing.Point(4, 22);
            this.gridTab.Name = "gridTab";
            this.gridTab.Padding = new System.Windows.Forms.Padding(3);
            this.gridTab.Size = new System.Drawing.Size(553, 513);
            this.gridTab.TabIndex = 4;
            this.gridTab.Text = "Grid";
            // 
            // displayQueueAlertCheck
            // 
            this.displayQueueAlertCheck.AutoSize = true;
            this.displayQueueAlertCheck.Location = new System.Drawing.Point(6, 38);
            this.displayQueueAlertCheck.Name = "displayQueueAlertCheck";
            this.displayQueueAlertCheck.Size = new System.Drawing.Size(402, 17);
            this.displayQueueAlertCheck.TabIndex = 2;
            this.displayQueueAlertCheck.Text = "Allow editing";
            this.displayQueueAlertCheck.UseVisualStyleBackColor = true;
            // 
            // playAlertSoundCheck
            // 
            this.playAlertSoundCheck.AutoSize = true;
            this.playAlertSoundCheck.Location = new System.Drawing.Point(6, 61);
            this.playAlertSoundCheck.Name = "playAlertSoundCheck";
            this.playAlertSoundCheck.Size = new System.Drawing.Size(389, 17);
            this.playAlertSoundCheck.TabIndex = 1;
            this.playAlertSoundCheck.Text = "Show group panel";
            this.playAlertSoundCheck.UseVisualStyleBackColor = true;
            // 
            // openQueueAutomaticallyCheck
            // 
            this.openQueueAutomaticallyCheck.AutoSize = true;
            this.openQueueAutomaticallyCheck.Location = new System.Drawing.Point(6, 15);
            this.openQueueAutomaticallyCheck.Name = "openQueueAutomaticallyCheck";
            this.openQueueAutomaticallyCheck.Size = new System.Drawing.Size(241, 17);
            this.openQueueAutomaticallyCheck.TabIndex = 0;
            this.openQueueAutomaticallyCheck.Text = "Show filter row";
            this.openQueueAutomaticallyCheck.UseVisualStyleBackColor = true;
            // 
            // layoutTab
            // 
            this.layoutTab.BackColor = System.Drawing.SystemColors.Control;
            this.layoutTab.Controls.Add(this.layoutGroup);
            this.layoutTab.Location = new System.Drawing.Point(4, 22);
            this.layoutTab.Name = "layoutTab";
            this.layoutTab.Padding = new System.Windows.Forms.Padding(3);
            this.layoutTab.Size = new System.Drawing.Size(553, 513);
            this.layoutTab.TabIndex = 2;
            this.layoutTab.Text = "Layout";
            // 
            // layoutGroup
            // 
            this.layoutGroup.Controls.Add(this.separatorLabel);
            this.layoutGroup.Controls.Add(this.columnsLabel);
            this.layoutGroup.Controls.Add(this.lmirDescriptionRequiredCheck);
            this.layoutGroup.Controls.Add(this.lmirCompanyRequiredCheck);
            this.layoutGroup.Controls.Add(this.lmirEmailRequiredCheck);
            this.layoutGroup.Controls.Add(this.lmirNameRequiredCheck);
            this.layoutGroup.Controls.Add(this.lmirDescriptionTextBox);
            this.layoutGroup.Controls.Add(this.fontLabel);
            this.layoutGroup.Controls.Add(this.lmirCompanyTextBox);
            this.layoutGroup.Controls.Add(this.colorLabel);
            this.layoutGroup.Controls.Add(this.lmirEmailTextBox);
            this.layoutGroup.Controls.Add(this.iconLabel);
            this.layoutGroup.Controls.Add(this.lmirNameTextBox);
            this.layoutGroup.Controls.Add(this.layoutNameLabel);
            this.layoutGroup.Location = new System.Drawing.Point(6, 6);
            this.layoutGroup.Name = "layoutGroup";
            this.layoutGroup.Size = new System.Drawing.Size(527, 208);
            this.layoutGroup.TabIndex = 0;
            this.layoutGroup.TabStop = false;
            this.layoutGroup.Text = "Layout";
            // 
            // separatorLabel
            // 
            this.separatorLabel.Location = new System.Drawing.Point(6, 50);
            this.separatorLabel.Name = "separatorLabel";
            this.separatorLabel.Size = new System.Drawing.Size(504, 37);
            this.separatorLabel.TabIndex = 3;
            this.separatorLabel.Text = "Separator";
            // 
            // columnsLabel
            // 
            this.columnsLabel.AutoSize = true;
            this.columnsLabel.Location = new System.Drawing.Point(6, 28);
            this.columnsLabel.Name = "columnsLabel";
            this.columnsLabel.Size = new System.Drawing.Size(484, 13);
            this.columnsLabel.TabIndex = 3;
            this.columnsLabel.Text = "Columns";
            // 
            // lmirDescriptionRequiredCheck
            // 
            this.lmirDescriptionRequiredCheck.AutoSize = true;
            this.lmirDescriptionRequiredCheck.Location = new System.Drawing.Point(377, 175);
            this.lmirDescriptionRequiredCheck.Name = "lmirDescriptionRequiredCheck";
            this.lmirDescriptionRequiredCheck.Size = new System.Drawing.Size(69, 17);
            this.lmirDescriptionRequiredCheck.TabIndex = 2;
            this.lmirDescriptionRequiredCheck.Text = "Enabled";
            this.lmirDescriptionRequiredCheck.UseVisualStyleBackColor = true;
            // 
            // lmirCompanyRequiredCheck
            // 
            this.lmirCompanyRequiredCheck.AutoSize = true;
            this.lmirCompanyRequiredCheck.Location = new System.Drawing.Point(377, 148);
            this.lmirCompanyRequiredCheck.Name = "lmirCompanyRequiredCheck";
            this.lmirCompanyRequiredCheck.Size = new System.Drawing.Size(69, 17);
            this.lmirCompanyRequiredCheck.TabIndex = 2;
            this.lmirCompanyRequiredCheck.Text = "Enabled";
            this.lmirCompanyRequiredCheck.UseVisualStyleBackColor = true;
            // 
            // lmirEmailRequiredCheck
            // 
            this.lmirEmailRequiredCheck.AutoSize = true;
            this.lmirEmailRequiredCheck.Location = new System.Drawing.Point(377, 122);
            this.lmirEmailRequiredCheck.Name = "lmirEmailRequiredCheck";
            this.lmirEmailRequiredCheck.Size = new System.Drawing.Size(69, 17);
            this.lmirEmailRequiredCheck.TabIndex = 2;
            this.lmirEmailRequiredCheck.Text = "Enabled";
            this.lmirEmailRequiredCheck.UseVisualStyleBackColor = true;
            // 
            // lmirNameRequiredCheck
            // 
            this.lmirNameRequiredCheck.AutoSize = true;
            this.lmirNameRequiredCheck.Location = new System.Drawing.Point(377, 95);
            this.lmirNameRequiredCheck.Name = "lmirNameRequiredCheck";
            this.lmirNameRequiredCheck.Size = new System.Drawing.Size(69, 17);
            this.lmirNameRequiredCheck.TabIndex = 2;
            this.lmirNameRequiredCheck.Text = "Enabled";
            this.lmirNameRequiredCheck.UseVisualStyleBackColor = true;
            // 
            // lmirDescriptionTextBox
            // 
            this.lmirDescriptionTextBox.Location = new System.Drawing.Point(76, 172);
            this.lmirDescriptionTextBox.Name = "lmirDescriptionTextBox";
            this.lmirDescriptionTextBox.Size = new System.Drawing.Size(295, 21);
            this.lmirDescriptionTextBox.TabIndex = 1;
            // 
            // fontLabel
            // 
            this.fontLabel.AutoSize = true;
            this.fontLabel.Location = new System.Drawing.Point(6, 175);
            this.fontLabel.Name = "fontLabel";
            this.fontLabel.Size = new System.Drawing.Size(64, 13);
            this.fontLabel.TabIndex = 0;
            this.fontLabel.Text = "Font:";
            // 
            // lmirCompanyTextBox
            // 
            this.lmirCompanyTextBox.Location = new System.Drawing.Point(76, 146);
            this.lmirCompanyTextBox.Name = "lmirCompanyTextBox";
            this.lmirCompanyTextBox.Size = new System.Drawing.Size(295, 21);
            this.lmirCompanyTextBox.TabIndex = 1;
            // 
            // colorLabel
            // 
            this.colorLabel.AutoSize = true;
            this.colorLabel.Location = new System.Drawing.Point(6, 149);
            this.colorLabel.Name = "colorLabel";
            this.colorLabel.Size = new System.Drawing.Size(56, 13);
            this.colorLabel.TabIndex = 0;
            this.colorLabel.Text = "Color:";
            // 
            // lmirEmailTextBox
            // 
            this.lmirEmailTextBox.Location = new System.Drawing.Point(76, 120);
            this.lmirEmailTextBox.Name = "lmirEmailTextBox";
            this.lmirEmailTextBox.Size = new System.Drawing.Size(295, 21);
            this.lmirEmailTextBox.TabIndex = 1;
            // 
            // iconLabel
            // 
            this.iconLabel.AutoSize = true;
            this.iconLabel.Location = new System.Drawing.Point(6, 123);
            this.iconLabel.Name = "iconLabel";
            this.iconLabel.Size = new System.Drawing.Size(35, 13);
            this.iconLabel.TabIndex = 0;
            this.iconLabel.Text = "Icon:";
            // 
            // lmirNameTextBox
            // 
            this.lmirNameTextBox.Location = new System.Drawing.Point(76, 94);
            this.lmirNameTextBox.Name = "lmirNameTextBox";
            this.lmirNameTextBox.Size = new System.Drawing.Size(295, 21);
            this.lmirNameTextBox.TabIndex = 1;
            // 
            // layoutNameLabel
            // 
            this.layoutNameLabel.AutoSize = true;
            this.layoutNameLabel.Location = new System.Drawing.Point(6, 97);
            this.layoutNameLabel.Name = "layoutNameLabel";
            this.layoutNameLabel.Size = new System.Drawing.Size(38, 13);
            this.layoutNameLabel.TabIndex = 0;
            this.layoutNameLabel.Text = "Name:";
            // 
            // teamTab
            // 
            this.teamTab.BackColor = System.Drawing.SystemColors.Control;
            this.teamTab.Controls.Add(this.statusUpdatePromptDurationNumeric);
            this.teamTab.Controls.Add(this.teamSelectCombo);
            this.teamTab.Controls.Add(this.statusUpdatePromptDurationUnitsLabel);
            this.teamTab.Controls.Add(this.teamNoteLabel);
            this.teamTab.Controls.Add(this.teamSelectLabel);
            this.teamTab.Location = new System.Drawing.Point(4, 22);
            this.teamTab.Name = "teamTab";
            this.teamTab.Padding = new System.Windows.Forms.Padding(3);
            this.teamTab.Size = new System.Drawing.Size(553, 513);
            this.teamTab.TabIndex = 5;
            this.teamTab.Text = "Team";
            // 
            // statusUpdatePromptDurationNumeric
            // 
            this.statusUpdatePromptDurationNumeric.Location = new System.Drawing.Point(270, 72);
            this.statusUpdatePromptDurationNumeric.Name = "statusUpdatePromptDurationNumeric";
            this.statusUpdatePromptDurationNumeric.Size = new System.Drawing.Size(79, 21);
            this.statusUpdatePromptDurationNumeric.TabIndex = 9;
            // 
            // teamSelectCombo
            // 
            this.teamSelectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.teamSelectCombo.FormattingEnabled = true;
            this.teamSelectCombo.Location = new System.Drawing.Point(17, 31);
            this.teamSelectCombo.Name = "teamSelectCombo";
            this.teamSelectCombo.Size = new System.Drawing.Size(253, 21);
            this.teamSelectCombo.Sorted = true;
            this.teamSelectCombo.TabIndex = 8;
            // 
            // statusUpdatePromptDurationUnitsLabel
            // 
            this.statusUpdatePromptDurationUnitsLabel.AutoSize = true;
            this.statusUpdatePromptDurationUnitsLabel.Location = new System.Drawing.Point(355, 75);
            this.statusUpdatePromptDurationUnitsLabel.Name = "statusUpdatePromptDurationUnitsLabel";
            this.statusUpdatePromptDurationUnitsLabel.Size = new System.Drawing.Size(44, 13);
            this.statusUpdatePromptDurationUnitsLabel.TabIndex = 7;
            this.statusUpdatePromptDurationUnitsLabel.Text = "units";
            // 
            // teamNoteLabel
            // 
            this.teamNoteLabel.AutoSize = true;
            this.teamNoteLabel.Location = new System.Drawing.Point(14, 74);
            this.teamNoteLabel.Name = "teamNoteLabel";
            this.teamNoteLabel.Size = new System.Drawing.Size(250, 13);
            this.teamNoteLabel.TabIndex = 7;
            this.teamNoteLabel.Text = "Limit:";
            // 
            // teamSelectLabel
            // 
            this.teamSelectLabel.AutoSize = true;
            this.teamSelectLabel.Location = new System.Drawing.Point(15, 15);
            this.teamSelectLabel.Name = "teamSelectLabel";
            this.teamSelectLabel.Size = new System.Drawing.Size(271, 13);
            this.teamSelectLabel.TabIndex = 7;
            this.teamSelectLabel.Text = "Select a team:";
            // 
            // formsTab
            // 
            this.formsTab.BackColor = System.Drawing.SystemColors.Control;
            this.formsTab.Controls.Add(this.formsGroup);
            this.formsTab.Controls.Add(this.formsHintLabel);
            this.formsTab.Controls.Add(this.editTemplateButton);
            this.formsTab.Location = new System.Drawing.Point(4, 22);
            this.formsTab.Name = "formsTab";
            this.formsTab.Padding = new System.Windows.Forms.Padding(3);
            this.formsTab.Size = new System.Drawing.Size(553, 513);
            this.formsTab.TabIndex = 6;
            this.formsTab.Text = "Forms";
            // 
            // formsGroup
            // 
            this.formsGroup.Controls.Add(this.formsGrid);
            this.formsGroup.Location = new System.Drawing.Point(16, 73);
            this.formsGroup.Name = "formsGroup";
            this.formsGroup.Size = new System.Drawing.Size(531, 434);
            this.formsGroup.TabIndex = 2;
            this.formsGroup.Text = "Forms";
            // 
            // formsGrid
            // 
            this.formsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formsGrid.Location = new System.Drawing.Point(2, 23);
            this.formsGrid.MainView = this.formsGridView;
            this.formsGrid.MenuManager = this.ribbonControl;
            this.formsGrid.Name = "formsGrid";
            this.formsGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.nameEditor,
            this.valueEditor});
            this.formsGrid.Size = new System.Drawing.Size(527, 409);
            this.formsGrid.TabIndex = 0;
            this.formsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.formsGridView});
            this.formsGrid.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.HandleGridPreviewKeyDown);
            // 
            // formsGridView
            // 
            this.formsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.nameColumn,
            this.valueColumn});
            this.formsGridView.GridControl = this.formsGrid;
            this.formsGridView.Name = "formsGridView";
            this.formsGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.formsGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.formsGridView.OptionsView.ShowGroupPanel = false;
            // 
            // nameColumn
            // 
            this.nameColumn.Caption = "Name";
            this.nameColumn.ColumnEdit = this.nameEditor;
            this.nameColumn.FieldName = "Name";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.Visible = true;
            this.nameColumn.VisibleIndex = 0;
            // 
            // nameEditor
            // 
            this.nameEditor.AutoHeight = false;
            this.nameEditor.Name = "nameEditor";
            // 
            // valueColumn
            // 
            this.valueColumn.Caption = "Value";
            this.valueColumn.ColumnEdit = this.valueEditor;
            this.valueColumn.FieldName = "Url";
            this.valueColumn.Name = "valueColumn";
            this.valueColumn.Visible = true;
            this.valueColumn.VisibleIndex = 1;
            // 
            // valueEditor
            // 
            this.valueEditor.AutoHeight = false;
            this.valueEditor.Name = "valueEditor";
            // 
            // formsHintLabel
            // 
            this.formsHintLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.formsHintLabel.Location = new System.Drawing.Point(16, 12);
            this.formsHintLabel.Name = "formsHintLabel";
            this.formsHintLabel.Size = new System.Drawing.Size(496, 26);
            this.formsHintLabel.TabIndex = 1;
            this.formsHintLabel.Text = "Forms available to the command.";
            // 
            // editTemplateButton
            // 
            this.editTemplateButton.Location = new System.Drawing.Point(16, 44);
            this.editTemplateButton.Name = "editTemplateButton";
            this.editTemplateButton.Size = new System.Drawing.Size(75, 23);
            this.editTemplateButton.TabIndex = 0;
            this.editTemplateButton.Text = "Template...";
            this.editTemplateButton.Click += new System.EventHandler(this.EditTemplate);
            // 
            // ribbonControl
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.ribbonControl.SearchEditItem});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 1;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.OptionsPageCategories.ShowCaptions = false;
            this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl.ShowQatLocationSelector = false;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(581, 32);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // logoTab
            // 
            this.logoTab.BackColor = System.Drawing.SystemColors.Control;
            this.logoTab.Controls.Add(this.licenseInfoTextBox);
            this.logoTab.Controls.Add(this.ownerTextBox);
            this.logoTab.Controls.Add(this.licenseInfoLabel);
            this.logoTab.Controls.Add(this.licenseTextBox);
            this.logoTab.Controls.Add(this.ownerLabel);
            this.logoTab.Controls.Add(this.logoLabel);
            this.logoTab.Controls.Add(this.logoPicture);
            this.logoTab.Location = new System.Drawing.Point(4, 22);
            this.logoTab.Name = "logoTab";
            this.logoTab.Size = new System.Drawing.Size(553, 513);
            this.logoTab.TabIndex = 3;
            this.logoTab.Text = "About";
            // 
            // licenseInfoTextBox
            // 
            this.licenseInfoTextBox.Location = new System.Drawing.Point(144, 146);
            this.licenseInfoTextBox.Name = "licenseInfoTextBox";
            this.licenseInfoTextBox.ReadOnly = true;
            this.licenseInfoTextBox.Size = new System.Drawing.Size(224, 21);
            this.licenseInfoTextBox.TabIndex = 4;
            // 
            // ownerTextBox
            // 
            this.ownerTextBox.Location = new System.Drawing.Point(144, 119);
            this.ownerTextBox.Name = "ownerTextBox";
            this.ownerTextBox.ReadOnly = true;
            this.ownerTextBox.Size = new System.Drawing.Size(224, 21);
            this.ownerTextBox.TabIndex = 4;
            // 
            // licenseInfoLabel
            // 
            this.licenseInfoLabel.AutoSize = true;
            this.licenseInfoLabel.Location = new System.Drawing.Point(47, 149);
            this.licenseInfoLabel.Name = "licenseInfoLabel";
            this.licenseInfoLabel.Size = new System.Drawing.Size(42, 13);
            this.licenseInfoLabel.TabIndex = 2;
            this.licenseInfoLabel.Text = "Info:";
            // 
            // licenseTextBox
            // 
            this.licenseTextBox.Location = new System.Drawing.Point(144, 92);
            this.licenseTextBox.Name = "licenseTextBox";
            this.licenseTextBox.ReadOnly = true;
            this.licenseTextBox.Size = new System.Drawing.Size(224, 21);
            this.licenseTextBox.TabIndex = 4;
            // 
            // ownerLabel
            // 
            this.ownerLabel.AutoSize = true;
            this.ownerLabel.Location = new System.Drawing.Point(47, 122);
            this.ownerLabel.Name = "ownerLabel";
            this.ownerLabel.Size = new System.Drawing.Size(63, 13);
            this.ownerLabel.TabIndex = 2;
            this.ownerLabel.Text = "Owner:";
            // 
            // logoLabel
            // 
            this.logoLabel.AutoSize = true;
            this.logoLabel.Location = new System.Drawing.Point(47, 95);
            this.logoLabel.Name = "logoLabel";
            this.logoLabel.Size = new System.Drawing.Size(63, 13);
            this.logoLabel.TabIndex = 2;
            this.logoLabel.Text = "License:";
            // 
            // logoPicture
            // 
            this.logoPicture.Image = ((System.Drawing.Image)(GetDefaultSource()));
            this.logoPicture.Location = new System.Drawing.Point(160, 20);
            this.logoPicture.Name = "logoPicture";
            this.logoPicture.Size = new System.Drawing.Size(208, 50);
            this.logoPicture.TabIndex = 0;
            this.logoPicture.TabStop = false;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Location = new System.Drawing.Point(409, 590);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 1;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.SaveAndClose);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(490, 590);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // AdminSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(581, 625);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.mainTabs);
            this.Controls.Add(this.ribbonControl);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AdminSettingsForm";
            this.Ribbon = this.ribbonControl;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.PopulateControls);
            this.mainTabs.ResumeLayout(false);
            this.generalTab.ResumeLayout(false);
            this.titleGroup.ResumeLayout(false);
            this.titleGroup.PerformLayout();
            this.formGroup.ResumeLayout(false);
            this.formGroup.PerformLayout();
            this.displayTab.ResumeLayout(false);
            this.reportGroup.ResumeLayout(false);
            this.reportGroup.PerformLayout();
            this.categoryGroup.ResumeLayout(false);
            this.categoryGroup.PerformLayout();
            this.licenseGroup.ResumeLayout(false);
            this.licenseGroup.PerformLayout();
            this.optionsGroup.ResumeLayout(false);
            this.optionsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alarmDurationNumeric)).EndInit();
            this.pathGroup.ResumeLayout(false);
            this.pathGroup.PerformLayout();
            this.sizeGroup.ResumeLayout(false);
            this.sizeGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ticketIgnoreValueNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ticketMinimumDurationNumeric)).EndInit();
            this.gridTab.ResumeLayout(false);
            this.gridTab.PerformLayout();
            this.layoutTab.ResumeLayout(false);
            this.layoutGroup.ResumeLayout(false);
            this.layoutGroup.PerformLayout();
            this.teamTab.ResumeLayout(false);
            this.teamTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusUpdatePromptDurationNumeric)).EndInit();
            this.formsTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.formsGroup)).EndInit();
            this.formsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.formsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            this.logoTab.ResumeLayout(false);
            this.logoTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
