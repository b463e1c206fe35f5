using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using Act.UI;
using GALVONIX.GlobalConfig;
using Act.Framework.Teams;
using Newtonsoft.Json;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using GALVONIX.Forms;
using GALVONIX.Lic;

namespace GALVONIX
{
    public partial class AdminSettingsForm : RibbonForm
    {
        private ActApplication host;
        private List<string> activityTypes;
        private List<string> historyTypes;
        private List<string> priorityList;
        private List<string> categoryList;
        /// <summary>
        /// Working copies edited by the dialog. They are written into Config only in SaveAndClose.
        /// </summary>
        private List<ColorSettings> colorSettingsList = new List<ColorSettings>();
        private List<FormConfig> formConfigs = new List<FormConfig>();
        private GlobalConfig.ConfigurationItem configItem;

        private IContainer components;
        private TabControl mainTabs;
        private TabPage generalTab;
        private TabPage displayTab;
        private Button saveButton;
        private Button cancelButton;
        private ComboBox ticketSystemCombo;
        private Label formLabel;
        private GroupBox formGroup;
        private GroupBox titleGroup;
        private TextBox ticketWebAPIURLTextBox;
        private Label titleLabel;
        private GroupBox sizeGroup;
        private NumericUpDown ticketMinimumDurationNumeric;
        private Label widthLabel;
        private NumericUpDown ticketIgnoreValueNumeric;
        private Label heightLabel;
        private GroupBox pathGroup;
        private Label pathLabel;
        private RadioButton customPathRadio;
        private Button browseButton;
        private TextBox pathTextBox;
        private RadioButton defaultPathRadio;
        private GroupBox optionsGroup;
        private CheckBox enableAlarmCheck;
        private NumericUpDown alarmDurationNumeric;
        private Label alarmDurationUnitsLabel;
        private Label sortLabel;
        private ComboBox activityTypeCombo;
        private Label sortOrderLabel;
        private TabPage layoutTab;
        private GroupBox layoutGroup;
        private CheckBox lmirNameRequiredCheck;
        private TextBox lmirNameTextBox;
        private Label layoutNameLabel;
        private Label columnsLabel;
        private CheckBox lmirDescriptionRequiredCheck;
        private CheckBox lmirCompanyRequiredCheck;
        private CheckBox lmirEmailRequiredCheck;
        private TextBox lmirDescriptionTextBox;
        private Label fontLabel;
        private TextBox lmirCompanyTextBox;
        private Label colorLabel;
        private TextBox lmirEmailTextBox;
        private Label iconLabel;
        private TextBox ticketWebAPIPasscodeTextBox;
        private Label tooltipLabel;
        private Label separatorLabel;
        private TabPage logoTab;
        private PictureBox logoPicture;
        private Label logoLabel;
        private TextBox licenseTextBox;
        private GroupBox licenseGroup;
        private CheckBox recordHistoryCheck;
        private ComboBox historyEntryTypeCombo;
        private Label priorityLabel;
        private GroupBox categoryGroup;
        private CheckBox notifyOwnersByEmailCheck;
        private RibbonControl ribbonControl;
        private TextBox ownerTextBox;
        private Label ownerLabel;
        private TextBox licenseInfoTextBox;
        private Label licenseInfoLabel;
        private Button priorityColorsButton;
        private Label layoutLabel;
        private ComboBox defaultPriorityCombo;
        private Label defaultPriorityLabel;
        private ComboBox categoryCombo;
        private Label categoryLabel;
        private GroupBox reportGroup;
        private CheckBox promptForInvoiceCheck;
        private TabPage gridTab;
        private CheckBox openQueueAutomaticallyCheck;
        private CheckBox playAlertSoundCheck;
        private CheckBox displayQueueAlertCheck;
        private TabPage teamTab;
        private ComboBox teamSelectCombo;
        private Label teamSelectLabel;
        private NumericUpDown statusUpdatePromptDurationNumeric;
        private Label statusUpdatePromptDurationUnitsLabel;
        private Label teamNoteLabel;
        private Label teamStatusLabel;
        private SimpleButton editLayoutButton;
        private TabPage formsTab;
        private LabelControl formsHintLabel;
        private SimpleButton editTemplateButton;
        private GroupControl formsGroup;
        private GridControl formsGrid;
        private GridView formsGridView;
        private GridColumn nameColumn;
        private RepositoryItemTextEdit nameEditor;
        private GridColumn valueColumn;
        private RepositoryItemTextEdit valueEditor;

        public AdminSettingsForm()
        {
            InitializeComponent();

            // host is null when FindApplication returns anything other than an ActApplication.
            host = this.FindApplication() as ActApplication;
        }

        public List<string> ActivityTypes { get { return activityTypes; } set { activityTypes = value; } }
        public List<string> HistoryTypes { get { return historyTypes; } set { historyTypes = value; } }
        public List<string> PriorityList { get { return priorityList; } set { priorityList = value; } }
        public List<string> CategoryList { get { return categoryList; } set { categoryList = value; } }

        public GlobalConfig.ConfigurationItem Config { get { return configItem; } internal set { configItem = value; } }

        private string GetLicenseInfo()
        {
            var licenceManager = QLicenseManager.GetInstance;
            QLicenseData licenceData = licenceManager.GetLicenseData();
            return licenceData.UserLicenceType.ToString();
        }

        /// <summary>
        /// Event handler that fills the controls from Config. ActivityTypes, HistoryTypes,
        /// PriorityList, CategoryList and Config must be set before it runs, since a null list
        /// fails at ToArray.
        /// </summary>
        private void PopulateControls(object sender, EventArgs e)
        {
            // Licence details are for display only. Any failure here is swallowed so the remaining
            // settings still load, and the two text boxes keep their designer text.
            try
            {
                var license = (QLicenseManager)ConfigExtension.GetQLicenseManager();
                licenseTextBox.Text = ConfigExtension.GetNameAndVersion(license);
                licenseInfoTextBox.Text = GetLicenseInfo();
            }
            catch (Exception)
            {
                //skip
            }

            var teams = host
                .GetAllTeams()
                .ToArray();

            defaultPriorityCombo.Items.Clear();
            // defaultPriorityCombo holds the priority names and is saved through SetDefaultPriority.
            defaultPriorityCombo.Items.AddRange(PriorityList.ToArray());
            categoryCombo.Items.Clear();
            categoryCombo.Items.AddRange(CategoryList.ToArray());
            activityTypeCombo.Items.Clear();
            activityTypeCombo.Items.AddRange(ActivityTypes.ToArray());
            // SelectedIndex 0 throws ArgumentOutOfRangeException on an empty list, so
            // ActivityTypes and HistoryTypes need at least one entry.
            activityTypeCombo.SelectedIndex = 0;
            historyEntryTypeCombo.Items.Clear();
            historyEntryTypeCombo.Items.AddRange(HistoryTypes.ToArray());
            historyEntryTypeCombo.SelectedIndex = 0;
            teamSelectCombo.Items.AddRange(teams);
            if (teamSelectCombo.Items.Count > 0)
            {
                teamSelectCombo.SelectedIndex = 0;
            }

            ticketSystemCombo.Text = ConfigExtension.GetTicketSystem(Config);
            ticketWebAPIURLTextBox.Text = ConfigExtension.GetTicketWebAPIURL(Config);
            ticketWebAPIPasscodeTextBox.Text = ConfigExtension.GetTicketWebAPIPasscode(Config);
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the stored value lies
            // outside the control's Minimum and Maximum. The same holds for the ignore value, alarm
            // duration and status update prompt duration below.
            ticketMinimumDurationNumeric.Value = ConfigExtension.GetTicketMinimumDuration(Config);
            ticketIgnoreValueNumeric.Value = ConfigExtension.GetTicketIgnoreValue(Config);
            customPathRadio.Checked = ConfigExtension.GetTemplateStoredInSharedFolder(Config);
            defaultPathRadio.Checked = ConfigExtension.GetTemplateStoredInAct(Config);
            pathTextBox.Text = ConfigExtension.GetTemplateSharedFolderPath(Config);
            activityTypeCombo.Text = ConfigExtension.GetActivityType(Config);
            enableAlarmCheck.Checked = ConfigExtension.GetEnableAlarm(Config);
            alarmDurationNumeric.Value = ConfigExtension.GetAlarmDuration(Config);
            lmirNameTextBox.Text = ConfigExtension.GetLMIRName(Config);
            lmirNameRequiredCheck.Checked = ConfigExtension.GetLMIRNameRequired(Config);
            lmirEmailTextBox.Text = ConfigExtension.GetLMIREmail(Config);
            lmirEmailRequiredCheck.Checked = ConfigExtension.GetLMIREmailRequired(Config);
            lmirCompanyTextBox.Text = ConfigExtension.GetLMIRCompany(Config);
            lmirCompanyRequiredCheck.Checked = ConfigExtension.GetLMIRCompanyRequired(Config);
            lmirDescriptionTextBox.Text = ConfigExtension.GetLMIRDescription(Config);
            lmirDescriptionRequiredCheck.Checked = ConfigExtension.GetLMIRDescriptionRequired(Config);
            recordHistoryCheck.Checked = ConfigExtension.GetRecordHistory(Config);
            historyEntryTypeCombo.Text = ConfigExtension.GetHistoryEntryType(Config);
            notifyOwnersByEmailCheck.Checked = ConfigExtension.GetNotifyOwnersByEmail(Config);
            colorSettingsList = Config.ColorSettings;
            defaultPriorityCombo.Text = ConfigExtension.GetDefaultPriority(Config);
            categoryCombo.Text = ConfigExtension.GetDefaultCategory(Config);
            promptForInvoiceCheck.Checked = ConfigExtension.GetPromptForInvoice(Config);
            openQueueAutomaticallyCheck.Checked = ConfigExtension.GetOpenQueueAutomatically(Config);
            playAlertSoundCheck.Checked = ConfigExtension.GetPlayAlertSound(Config);
            displayQueueAlertCheck.Checked = ConfigExtension.GetDisplayQueueAlert(Config);
            statusUpdatePromptDurationNumeric.Value = ConfigExtension.GetStatusUpdatePromptDuration(Config);
            // Runs after the combo is filled and overrides the index 0 choice. When no team has
            // the saved id, FirstOrDefault gives null and the combo ends with no selection.
            teamSelectCombo.SelectedItem = teams.FirstOrDefault(t => t.ID == ConfigExtension.GetDefaultTeamId(Config));

            // Serializing and deserializing gives new FormConfig objects, so grid edits stay off
            // Config.FormSettings until SaveAndClose assigns them back, and Cancel leaves the
            // stored list untouched.
            formConfigs = JsonConvert.DeserializeObject<List<FormConfig>>(JsonConvert.SerializeObject(Config.FormSettings.FormConfig));
            // Replaces the reference taken from Config.ColorSettings a few lines above with a
            // copy, so the priority colour editor works on separate objects. It must run after
            // that assignment.
            CloneColorSettings();
            BindFormGrid();
        }

        private void BindFormGrid()
        {
            // BindingList wraps formConfigs without copying it. Rows edited or added in the grid
            // change formConfigs itself, which SaveAndClose stores.
            BindingList<FormConfig> formConfigBinding = new BindingList<FormConfig>(formConfigs);
            formsGridView.OptionsBehavior.Editable = true;
            formsGrid.DataSource = formConfigBinding;
            // The new-item row at the bottom lets the user add form entries, and AutoFocusNewRow
            // moves focus to a row once it is added.
            formsGridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            formsGridView.OptionsNavigation.AutoFocusNewRow = true;
        }

        private void SaveAndClose(object sender, EventArgs e)
        {
            // The checks below apply only in this mode. The text is lower-cased first, so it
            // matches only if REMOTE_SUPPORT_TICKET_SYSTEM is lower case. In each check, a ticked option needs a
            // non-blank text field, and whitespace-only text counts as blank.
            if (ticketSystemCombo.Text.ToLower() == Constants.REMOTE_SUPPORT_TICKET_SYSTEM)
            {
                if (lmirNameRequiredCheck.Checked && string.IsNullOrEmpty(lmirNameTextBox.Text.Trim()))
                {
                    MessageBox.Show(Constants.MISSING_NAME_MESSAGE, Constants.SETTINGS_CAPTION, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    // Index 3 is the fourth page of mainTabs, Layout; reordering the pages changes
                    // which one is shown. Returning without setting DialogResult keeps the dialog open
                    // and saves nothing.
                    mainTabs.SelectedIndex = 3;
                    return;
                }
                if (lmirEmailRequiredCheck.Checked && string.IsNullOrEmpty(lmirEmailTextBox.Text.Trim()))
                {
                    MessageBox.Show(Constants.MISSING_ICON_MESSAGE, Constants.SETTINGS_CAPTION, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    mainTabs.SelectedIndex = 3;
                    return;
                }
                if (lmirCompanyRequiredCheck.Checked && string.IsNullOrEmpty(lmirCompanyTextBox.Text.Trim()))
                {
                    MessageBox.Show(Constants.MISSING_COLOR_MESSAGE, Constants.SETTINGS_CAPTION, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    mainTabs.SelectedIndex = 3;
                    return;
                }
                if (lmirDescriptionRequiredCheck.Checked && string.IsNullOrEmpty(lmirDescriptionTextBox.Text.Trim()))
                {
                    MessageBox.Show(Constants.MISSING_FONT_MESSAGE, Constants.SETTINGS_CAPTION, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    mainTabs.SelectedIndex = 3;
                    return;
                }
            }

            ConfigExtension.SetTicketSystem(Config, ticketSystemCombo.Text);
            ConfigExtension.SetTicketWebAPIURL(Config, ticketWebAPIURLTextBox.Text);
            ConfigExtension.SetTicketWebAPIPasscode(Config, ticketWebAPIPasscodeTextBox.Text);
            ConfigExtension.SetTicketMinimumDuration(Config, ticketMinimumDurationNumeric.Value);
            ConfigExtension.SetTicketIgnoreValue(Config, ticketIgnoreValueNumeric.Value);
            ConfigExtension.SetTemplateStoredInSharedFolder(Config, customPathRadio.Checked);
            ConfigExtension.SetTemplateStoredInAct(Config, defaultPathRadio.Checked);
            ConfigExtension.SetTemplateSharedFolderPath(Config, pathTextBox.Text);
            ConfigExtension.SetActivityType(Config, activityTypeCombo.Text);
            ConfigExtension.SetEnableAlarm(Config, enableAlarmCheck.Checked);
            ConfigExtension.SetAlarmDuration(Config, (int)alarmDurationNumeric.Value);
            ConfigExtension.SetLMIRName(Config, lmirNameTextBox.Text);
            ConfigExtension.SetLMIRNameRequired(Config, lmirNameRequiredCheck.Checked);
            ConfigExtension.SetLMIREmail(Config, lmirEmailTextBox.Text);
            ConfigExtension.SetLMIREmailRequired(Config, lmirEmailRequiredCheck.Checked);
            ConfigExtension.SetLMIRCompany(Config, lmirCompanyTextBox.Text);
            ConfigExtension.SetLMIRCompanyRequired(Config, lmirCompanyRequiredCheck.Checked);
            ConfigExtension.SetLMIRDescription(Config, lmirDescriptionTextBox.Text);
            ConfigExtension.SetLMIRDescriptionRequired(Config, lmirDescriptionRequiredCheck.Checked);
            ConfigExtension.SetRecordHistory(Config, recordHistoryCheck.Checked);
            ConfigExtension.SetHistoryEntryType(Config, historyEntryTypeCombo.Text);
            ConfigExtension.SetNotifyOwnersByEmail(Config, notifyOwnersByEmailCheck.Checked);
            Config.ColorSettings = colorSettingsList;
            ConfigExtension.SetDefaultPriority(Config, defaultPriorityCombo.Text);
            ConfigExtension.SetDefaultCategory(Config, categoryCombo.Text);
            ConfigExtension.SetPromptForInvoice(Config, promptForInvoiceCheck.Checked);
            ConfigExtension.SetOpenQueueAutomatically(Config, openQueueAutomaticallyCheck.Checked);
            ConfigExtension.SetPlayAlertSound(Config, playAlertSoundCheck.Checked);
            ConfigExtension.SetDisplayQueueAlert(Config, displayQueueAlertCheck.Checked);
            ConfigExtension.SetStatusUpdatePromptDuration(Config, (int)statusUpdatePromptDurationNumeric.Value);
            Team selectedTeam = teamSelectCombo.SelectedItem as Team;
            // With no team selected, Guid.Empty is stored as the default team id.
            ConfigExtension.SetDefaultTeamId(Config, selectedTeam == null ? Guid.Empty : selectedTeam.ID);
            Config.FormSettings.FormConfig = formConfigs;
            // Setting DialogResult closes the modal dialog. Config has already been changed above,
            // so a setter that throws partway leaves it partly updated.
            DialogResult = DialogResult.OK;
        }

        private void OnIgnoredEvent(object sender, EventArgs e)
        {
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void OnPlaceholderClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The editor gets the working list and replaces it only on OK. Config is updated from that
        /// list only in SaveAndClose.
        /// </summary>
        private void EditPriorityColors(object sender, EventArgs e)
        {
            PriorityColorEditor priorityColorEditor = new PriorityColorEditor();
            priorityColorEditor.ColorSettings = colorSettingsList;
            priorityColorEditor.PriorityList = PriorityList;

            if (priorityColorEditor.ShowDialog() == DialogResult.OK)
            {
                colorSettingsList = priorityColorEditor.ColorSettings;
            }
            priorityColorEditor.Dispose();
        }

        /// <summary>
        /// Copies Priority and Color into new objects. Config.ColorSettings must not be null, since
        /// foreach over null throws NullReferenceException.
        /// </summary>
        private void CloneColorSettings()
        {
            colorSettingsList = new List<ColorSettings>();
            foreach (ColorSettings colorSetting in Config.ColorSettings)
            {
                colorSettingsList.Add(new ColorSettings
                {
                    Priority = colorSetting.Priority,
                    Color = colorSetting.Color
                });
            }
        }

        private void EditLayout(object sender, EventArgs e)
        {
            // The layout path is written to Config directly, not staged. The default set here and
            // any path accepted below stay in Config even if this dialog is later cancelled.
            if (string.IsNullOrEmpty(ConfigExtension.GetLayoutPath(Config)))
            {
                ConfigExtension.SetLayoutPath(Config, ConfigExtension.GetDefaultLayoutPath());
            }

            using (EditLayoutForm editLayoutForm = new EditLayoutForm())
            {
                editLayoutForm.LayoutPath = ConfigExtension.GetLayoutPath(Config);
                if (editLayoutForm.ShowDialog() == DialogResult.OK)
                {
                    ConfigExtension.SetLayoutPath(Config, editLayoutForm.LayoutPath);
                }
            }
        }
    }
}
