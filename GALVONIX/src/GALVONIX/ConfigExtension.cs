using System;
using System.IO;
using System.Reflection;
using System.Text;
using GALVONIX.Lic;

namespace GALVONIX
{
    /// <summary>
    /// The administration dialog's controls read and write the plug-in settings through these
    /// pairs. Each pair names the dialog's control; the comment names the setting it edits.
    /// </summary>
    public static class ConfigExtension
    {
        // General tab: the ticket system, and the status web API's URL and passcode.
        public static string GetDefaultTeamSelectionMode(GlobalConfig.ConfigurationItem config) => config.TicketSystem;
        public static void SetDefaultTeamSelectionMode(GlobalConfig.ConfigurationItem config, string value) => config.TicketSystem = value;
        public static string GetTitle(GlobalConfig.ConfigurationItem config) => config.TicketWebAPIURL;
        public static void SetTitle(GlobalConfig.ConfigurationItem config, string value) => config.TicketWebAPIURL = value;
        public static string GetTooltip(GlobalConfig.ConfigurationItem config) => config.TicketWebAPIPasscode;
        public static void SetTooltip(GlobalConfig.ConfigurationItem config, string value) => config.TicketWebAPIPasscode = value;

        // Display tab, size group: the ticket durations, default priority and category, and the
        // ticket editor's layout.
        public static decimal GetWindowWidth(GlobalConfig.ConfigurationItem config) => config.TicketMinimumDuration;
        public static void SetWindowWidth(GlobalConfig.ConfigurationItem config, decimal value) => config.TicketMinimumDuration = value;
        public static decimal GetWindowHigth(GlobalConfig.ConfigurationItem config) => config.TicketIgnoreValue;
        public static void SetWindowHigth(GlobalConfig.ConfigurationItem config, decimal value) => config.TicketIgnoreValue = value;
        public static string GetDefaultPriority(GlobalConfig.ConfigurationItem config) => config.DefaultPriority;
        public static void SetDefaultPriority(GlobalConfig.ConfigurationItem config, string value) => config.DefaultPriority = value;
        public static string GetDefaultCategory(GlobalConfig.ConfigurationItem config) => config.DefaultCategory;
        public static void SetDefaultCategory(GlobalConfig.ConfigurationItem config, string value) => config.DefaultCategory = value;

        // Display tab, path group: where the mail-merge templates are kept.
        public static bool GetCustomPath(GlobalConfig.ConfigurationItem config) => config.TemplateStoredInSharedFolder;
        public static void SetCustomPath(GlobalConfig.ConfigurationItem config, bool value) => config.TemplateStoredInSharedFolder = value;
        public static bool GetDefaultPath(GlobalConfig.ConfigurationItem config) => config.TemplateStoredInAct;
        public static void SetDefaultPath(GlobalConfig.ConfigurationItem config, bool value) => config.TemplateStoredInAct = value;
        public static string GetPath(GlobalConfig.ConfigurationItem config) => config.TemplateSharedFolderPath;
        public static void SetPath(GlobalConfig.ConfigurationItem config, string value) => config.TemplateSharedFolderPath = value;

        // Display tab, options group: the follow-up activity's type and alarm.
        public static string GetOutgoingEmailActivityType(GlobalConfig.ConfigurationItem config) => config.ActivityType;
        public static void SetOutgoingEmailActivityType(GlobalConfig.ConfigurationItem config, string value) => config.ActivityType = value;
        public static bool GetAutoSave(GlobalConfig.ConfigurationItem config) => config.EnableAlarm;
        public static void SetAutoSave(GlobalConfig.ConfigurationItem config, bool value) => config.EnableAlarm = value;
        public static decimal GetOpacity(GlobalConfig.ConfigurationItem config) => config.AlarmDuration;
        public static void SetOpacity(GlobalConfig.ConfigurationItem config, decimal value) => config.AlarmDuration = value;

        // Display tab, the remaining groups: history, owners' e-mail, invoice prompt.
        public static bool GetShowLogo(GlobalConfig.ConfigurationItem config) => config.RecordHistory;
        public static void SetShowLogo(GlobalConfig.ConfigurationItem config, bool value) => config.RecordHistory = value;
        public static string GetHistoryEntryType(GlobalConfig.ConfigurationItem config) => config.HistoryType;
        public static void SetHistoryEntryType(GlobalConfig.ConfigurationItem config, string value) => config.HistoryType = value;
        public static bool GetCategoryEnabled(GlobalConfig.ConfigurationItem config) => config.NotifyOwnersByEmail;
        public static void SetCategoryEnabled(GlobalConfig.ConfigurationItem config, bool value) => config.NotifyOwnersByEmail = value;
        public static bool GetReportEnabled(GlobalConfig.ConfigurationItem config) => config.PromptForInvoice;
        public static void SetReportEnabled(GlobalConfig.ConfigurationItem config, bool value) => config.PromptForInvoice = value;

        // Grid tab: the support queue.
        public static bool GetGridShowFilter(GlobalConfig.ConfigurationItem config) => config.OpenQueueAutomatically;
        public static void SetGridShowFilter(GlobalConfig.ConfigurationItem config, bool value) => config.OpenQueueAutomatically = value;
        public static bool GetGridShowGroup(GlobalConfig.ConfigurationItem config) => config.PlayAlertSound;
        public static void SetGridShowGroup(GlobalConfig.ConfigurationItem config, bool value) => config.PlayAlertSound = value;
        public static bool GetGridAllowEdit(GlobalConfig.ConfigurationItem config) => config.DisplayQueueAlert;
        public static void SetGridAllowEdit(GlobalConfig.ConfigurationItem config, bool value) => config.DisplayQueueAlert = value;

        // Layout tab: the remote-support session's fields, each with its Required flag.
        public static string GetLayoutName(GlobalConfig.ConfigurationItem config) => config.LMIRName;
        public static void SetLayoutName(GlobalConfig.ConfigurationItem config, string value) => config.LMIRName = value;
        public static bool GetShowGrid(GlobalConfig.ConfigurationItem config) => config.LMIRNameRequired;
        public static void SetShowGrid(GlobalConfig.ConfigurationItem config, bool value) => config.LMIRNameRequired = value;
        public static string GetIcon(GlobalConfig.ConfigurationItem config) => config.LMIREmail;
        public static void SetIcon(GlobalConfig.ConfigurationItem config, string value) => config.LMIREmail = value;
        public static bool GetWrapText(GlobalConfig.ConfigurationItem config) => config.LMIREmailRequired;
        public static void SetWrapText(GlobalConfig.ConfigurationItem config, bool value) => config.LMIREmailRequired = value;
        public static string GetColor(GlobalConfig.ConfigurationItem config) => config.LMIRCompany;
        public static void SetColor(GlobalConfig.ConfigurationItem config, string value) => config.LMIRCompany = value;
        public static bool GetShowHeader(GlobalConfig.ConfigurationItem config) => config.LMIRCompanyRequired;
        public static void SetShowHeader(GlobalConfig.ConfigurationItem config, bool value) => config.LMIRCompanyRequired = value;
        public static string GetFont(GlobalConfig.ConfigurationItem config) => config.LMIRDescription;
        public static void SetFont(GlobalConfig.ConfigurationItem config, string value) => config.LMIRDescription = value;
        public static bool GetShowFooter(GlobalConfig.ConfigurationItem config) => config.LMIRDescriptionRequired;
        public static void SetShowFooter(GlobalConfig.ConfigurationItem config, bool value) => config.LMIRDescriptionRequired = value;

        // Team tab: the status board's team and its prompt interval (seconds).
        public static Guid GetDefaultTeamId(GlobalConfig.ConfigurationItem config) => config.TeamId;
        public static void SetDefaultTeamId(GlobalConfig.ConfigurationItem config, Guid value) => config.TeamId = value;
        public static decimal GetTeamLimit(GlobalConfig.ConfigurationItem config) => config.StatusUpdatePromptDuration;
        public static void SetTeamLimit(GlobalConfig.ConfigurationItem config, decimal value) => config.StatusUpdatePromptDuration = value;

        /// <summary>
        /// The settings keep the ticket editor's layout as XML, and the layout editor works on a
        /// file: the stored layout is written to the layout file, whose path is returned; with no
        /// layout stored, null.
        /// </summary>
        public static string GetLayoutPath(GlobalConfig.ConfigurationItem config)
        {
            if (string.IsNullOrEmpty(config.LayoutXml))
            {
                return null;
            }
            string path = Path.Combine(Path.GetTempPath(), LayoutFileName);
            File.WriteAllText(path, config.LayoutXml, Encoding.UTF8);
            return path;
        }

        public static void SetLayoutPath(GlobalConfig.ConfigurationItem config, string path)
        {
            config.LayoutXml = File.ReadAllText(path, Encoding.UTF8);
        }

        /// <summary>
        /// Writes the ticket editor's layout as it is with no layout stored to the layout file and
        /// returns its path.
        /// </summary>
        public static string GetDefaultLayoutPath()
        {
            string path = Path.Combine(Path.GetTempPath(), LayoutFileName);
            using (EditLayoutForm form = new EditLayoutForm())
            {
                form.SaveDefaultLayout(path);
            }
            return path;
        }

        private const string LayoutFileName = "TicketLayoutEdit.xml";

        public static object GetQLicenseManager()
        {
            return QLicenseManager.GetInstance;
        }

        /// <summary>
        /// The licensed program's name and version: the plug-in's assembly.
        /// </summary>
        public static string GetNameAndVersion(QLicenseManager license)
        {
            AssemblyName name = license.GetType().Assembly.GetName();
            return name.Name + " " + name.Version;
        }
    }
}
