/*
 * Gives the administration dialog a getter and setter for each plug-in setting, each passing the
 * value straight to or from a GlobalConfig.ConfigurationItem property. The ticket editor's layout
 * is the exception: it is kept as XML in the settings, but the layout editor works on a file.
 * GetLayoutPath and GetDefaultLayoutPath write one fixed file in the temp folder, and
 * SetLayoutPath reads it back into the settings. The license manager is handed out untyped, and
 * GetNameAndVersion reads the program's name and version from the assembly of the manager passed
 * to it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using GALVONIX.Lic;

namespace GALVONIX
{
    /// <summary>
    /// The administration dialog's controls read and write the plug-in settings through these
    /// pairs. Each pair is named by the setting it reads and writes; the comment names the tab.
    /// </summary>
    public static class ConfigExtension
    {
        // General tab: the ticket system, and the status web API's URL and passcode.
        public static string GetTicketSystem(GlobalConfig.ConfigurationItem config) => config.TicketSystem;
        /// <summary>
        /// No setter here validates or saves anything; each one only assigns the value to the
        /// settings object it is given, so a null config throws NullReferenceException in every
        /// method of this pair list.
        /// </summary>
        public static void SetTicketSystem(GlobalConfig.ConfigurationItem config, string value) => config.TicketSystem = value;
        public static string GetTicketWebAPIURL(GlobalConfig.ConfigurationItem config) => config.TicketWebAPIURL;
        public static void SetTicketWebAPIURL(GlobalConfig.ConfigurationItem config, string value) => config.TicketWebAPIURL = value;
        public static string GetTicketWebAPIPasscode(GlobalConfig.ConfigurationItem config) => config.TicketWebAPIPasscode;
        public static void SetTicketWebAPIPasscode(GlobalConfig.ConfigurationItem config, string value) => config.TicketWebAPIPasscode = value;

        // Display tab, size group: the ticket durations, default priority and category, and the
        // ticket editor's layout.
        public static decimal GetTicketMinimumDuration(GlobalConfig.ConfigurationItem config) => config.TicketMinimumDuration;
        /// <summary>
        /// Decimal durations pass through unchanged, with no range check, so a negative or zero
        /// value from the control is stored as it is.
        /// </summary>
        public static void SetTicketMinimumDuration(GlobalConfig.ConfigurationItem config, decimal value) => config.TicketMinimumDuration = value;
        public static decimal GetTicketIgnoreValue(GlobalConfig.ConfigurationItem config) => config.TicketIgnoreValue;
        public static void SetTicketIgnoreValue(GlobalConfig.ConfigurationItem config, decimal value) => config.TicketIgnoreValue = value;
        public static string GetDefaultPriority(GlobalConfig.ConfigurationItem config) => config.DefaultPriority;
        public static void SetDefaultPriority(GlobalConfig.ConfigurationItem config, string value) => config.DefaultPriority = value;
        public static string GetDefaultCategory(GlobalConfig.ConfigurationItem config) => config.DefaultCategory;
        public static void SetDefaultCategory(GlobalConfig.ConfigurationItem config, string value) => config.DefaultCategory = value;

        // Display tab, path group: where the mail-merge templates are kept.
        public static bool GetTemplateStoredInSharedFolder(GlobalConfig.ConfigurationItem config) => config.TemplateStoredInSharedFolder;
        /// <summary>
        /// The shared-folder and host-storage flags are two independent booleans; setting one here
        /// does not clear the other.
        /// </summary>
        public static void SetTemplateStoredInSharedFolder(GlobalConfig.ConfigurationItem config, bool value) => config.TemplateStoredInSharedFolder = value;
        public static bool GetTemplateStoredInAct(GlobalConfig.ConfigurationItem config) => config.TemplateStoredInAct;
        public static void SetTemplateStoredInAct(GlobalConfig.ConfigurationItem config, bool value) => config.TemplateStoredInAct = value;
        public static string GetTemplateSharedFolderPath(GlobalConfig.ConfigurationItem config) => config.TemplateSharedFolderPath;
        public static void SetTemplateSharedFolderPath(GlobalConfig.ConfigurationItem config, string value) => config.TemplateSharedFolderPath = value;

        // Display tab, options group: the follow-up activity's type and alarm.
        public static string GetActivityType(GlobalConfig.ConfigurationItem config) => config.ActivityType;
        public static void SetActivityType(GlobalConfig.ConfigurationItem config, string value) => config.ActivityType = value;
        public static bool GetEnableAlarm(GlobalConfig.ConfigurationItem config) => config.EnableAlarm;
        public static void SetEnableAlarm(GlobalConfig.ConfigurationItem config, bool value) => config.EnableAlarm = value;
        public static decimal GetAlarmDuration(GlobalConfig.ConfigurationItem config) => config.AlarmDuration;
        public static void SetAlarmDuration(GlobalConfig.ConfigurationItem config, decimal value) => config.AlarmDuration = value;

        // Display tab, the remaining groups: history, owners' e-mail, invoice prompt.
        public static bool GetRecordHistory(GlobalConfig.ConfigurationItem config) => config.RecordHistory;
        public static void SetRecordHistory(GlobalConfig.ConfigurationItem config, bool value) => config.RecordHistory = value;
        /// <summary>
        /// This pair's name differs from its property: it reads and writes HistoryType.
        /// </summary>
        public static string GetHistoryEntryType(GlobalConfig.ConfigurationItem config) => config.HistoryType;
        public static void SetHistoryEntryType(GlobalConfig.ConfigurationItem config, string value) => config.HistoryType = value;
        public static bool GetNotifyOwnersByEmail(GlobalConfig.ConfigurationItem config) => config.NotifyOwnersByEmail;
        public static void SetNotifyOwnersByEmail(GlobalConfig.ConfigurationItem config, bool value) => config.NotifyOwnersByEmail = value;
        public static bool GetPromptForInvoice(GlobalConfig.ConfigurationItem config) => config.PromptForInvoice;
        public static void SetPromptForInvoice(GlobalConfig.ConfigurationItem config, bool value) => config.PromptForInvoice = value;

        // Grid tab: the support queue.
        public static bool GetOpenQueueAutomatically(GlobalConfig.ConfigurationItem config) => config.OpenQueueAutomatically;
        public static void SetOpenQueueAutomatically(GlobalConfig.ConfigurationItem config, bool value) => config.OpenQueueAutomatically = value;
        public static bool GetPlayAlertSound(GlobalConfig.ConfigurationItem config) => config.PlayAlertSound;
        public static void SetPlayAlertSound(GlobalConfig.ConfigurationItem config, bool value) => config.PlayAlertSound = value;
        public static bool GetDisplayQueueAlert(GlobalConfig.ConfigurationItem config) => config.DisplayQueueAlert;
        public static void SetDisplayQueueAlert(GlobalConfig.ConfigurationItem config, bool value) => config.DisplayQueueAlert = value;

        // Layout tab: the remote-support session's fields, each with its Required flag.
        public static string GetLMIRName(GlobalConfig.ConfigurationItem config) => config.LMIRName;
        public static void SetLMIRName(GlobalConfig.ConfigurationItem config, string value) => config.LMIRName = value;
        /// <summary>
        /// Each Required flag is stored apart from its field value, so a field can be marked
        /// required while its value is empty.
        /// </summary>
        public static bool GetLMIRNameRequired(GlobalConfig.ConfigurationItem config) => config.LMIRNameRequired;
        public static void SetLMIRNameRequired(GlobalConfig.ConfigurationItem config, bool value) => config.LMIRNameRequired = value;
        public static string GetLMIREmail(GlobalConfig.ConfigurationItem config) => config.LMIREmail;
        public static void SetLMIREmail(GlobalConfig.ConfigurationItem config, string value) => config.LMIREmail = value;
        public static bool GetLMIREmailRequired(GlobalConfig.ConfigurationItem config) => config.LMIREmailRequired;
        public static void SetLMIREmailRequired(GlobalConfig.ConfigurationItem config, bool value) => config.LMIREmailRequired = value;
        public static string GetLMIRCompany(GlobalConfig.ConfigurationItem config) => config.LMIRCompany;
        public static void SetLMIRCompany(GlobalConfig.ConfigurationItem config, string value) => config.LMIRCompany = value;
        public static bool GetLMIRCompanyRequired(GlobalConfig.ConfigurationItem config) => config.LMIRCompanyRequired;
        public static void SetLMIRCompanyRequired(GlobalConfig.ConfigurationItem config, bool value) => config.LMIRCompanyRequired = value;
        public static string GetLMIRDescription(GlobalConfig.ConfigurationItem config) => config.LMIRDescription;
        public static void SetLMIRDescription(GlobalConfig.ConfigurationItem config, string value) => config.LMIRDescription = value;
        public static bool GetLMIRDescriptionRequired(GlobalConfig.ConfigurationItem config) => config.LMIRDescriptionRequired;
        public static void SetLMIRDescriptionRequired(GlobalConfig.ConfigurationItem config, bool value) => config.LMIRDescriptionRequired = value;

        // Team tab: the status board's team and its prompt interval (seconds).
        public static Guid GetDefaultTeamId(GlobalConfig.ConfigurationItem config) => config.TeamId;
        /// <summary>
        /// The default team is kept by its Guid, through the TeamId property, and not as a team
        /// object.
        /// </summary>
        public static void SetDefaultTeamId(GlobalConfig.ConfigurationItem config, Guid value) => config.TeamId = value;
        public static decimal GetStatusUpdatePromptDuration(GlobalConfig.ConfigurationItem config) => config.StatusUpdatePromptDuration;
        public static void SetStatusUpdatePromptDuration(GlobalConfig.ConfigurationItem config, decimal value) => config.StatusUpdatePromptDuration = value;

        /// <summary>
        /// The settings keep the ticket editor's layout as XML, and the layout editor works on a
        /// file: the stored layout is written to the layout file, whose path is returned; with no
        /// layout stored, null.
        /// </summary>
        public static string GetLayoutPath(GlobalConfig.ConfigurationItem config)
        {
            // Null and empty both count as no layout, and then no file is written. A file written
            // by an earlier call stays on disk, since nothing here deletes it.
            if (string.IsNullOrEmpty(config.LayoutXml))
            {
                return null;
            }
            // GetDefaultLayoutPath uses the same fixed name in the same folder, so every call of
            // either method overwrites the file the last one wrote.
            string path = Path.Combine(Path.GetTempPath(), LayoutFileName);
            // WriteAllText with Encoding.UTF8 writes a byte-order mark first. SetLayoutPath's
            // ReadAllText with UTF8 skips that mark again.
            File.WriteAllText(path, config.LayoutXml, Encoding.UTF8);
            return path;
        }

        /// <summary>
        /// Reads the whole file into the settings, normally the file GetLayoutPath or
        /// GetDefaultLayoutPath wrote and the layout editor then changed.
        /// </summary>
        public static void SetLayoutPath(GlobalConfig.ConfigurationItem config, string path)
        {
            // A missing file throws FileNotFoundException and leaves LayoutXml unchanged. An empty
            // file stores an empty string, which GetLayoutPath then treats as no layout and
            // answers with null.
            config.LayoutXml = File.ReadAllText(path, Encoding.UTF8);
        }

        /// <summary>
        /// Writes the ticket editor's layout as it is with no layout stored to the layout file and
        /// returns its path.
        /// </summary>
        public static string GetDefaultLayoutPath()
        {
            // This is the same temp path as GetLayoutPath's, so writing the default layout
            // replaces any stored layout's copy in that file.
            string path = Path.Combine(Path.GetTempPath(), LayoutFileName);
            // The form is created only so it can write its default layout; the using block
            // disposes it even if SaveDefaultLayout throws.
            using (EditLayoutForm form = new EditLayoutForm())
            {
                form.SaveDefaultLayout(path);
            }
            // The path is returned whether or not the form wrote anything, so a caller cannot tell
            // from it that the file exists.
            return path;
        }

        /// <summary>
        /// The single file name both layout methods combine with the temp folder.
        /// </summary>
        private const string LayoutFileName = "TicketLayoutEdit.xml";

        /// <summary>
        /// Returned as object, so a caller must cast it back to QLicenseManager before using it,
        /// for example before passing it to GetNameAndVersion.
        /// </summary>
        public static object GetQLicenseManager()
        {
            return QLicenseManager.GetInstance;
        }

        /// <summary>
        /// The licensed program's name and version: the plug-in's assembly.
        /// </summary>
        public static string GetNameAndVersion(QLicenseManager license)
        {
            // The name comes from the assembly that defines the manager's runtime type, not from
            // the calling assembly. A null license throws NullReferenceException here.
            AssemblyName name = license.GetType().Assembly.GetName();
            // Name and version are joined by one space, and Version prints its dotted parts, so
            // the result reads as the assembly name followed by something like
            // major.minor.build.revision.
            return name.Name + " " + name.Version;
        }
    }
}
