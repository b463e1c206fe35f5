using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GALVONIX.GlobalConfig
{
    //Instances of this settings class are persisted as JSON
    public class ConfigurationItem
    {
        public string TicketSystem { get; set; }
        //URL to interface with Parachute API
        public string TicketWebAPIURL { get; set; }
        //User-specified "password" for API calls.
        public string TicketWebAPIPasscode { get; set; }
        //Minimum time an agent must be active before a ticket is created for that interval.
        public decimal TicketMinimumDuration { get; set; }
        //Ignore "noise" or "waiting time" made up of times and times less than defined.
        public decimal TicketIgnoreValue { get; set; }
        /// <summary>
        /// Both storage flags can be true or false together; nothing here enforces that exactly one
        /// is set.
        /// </summary>
        public bool TemplateStoredInAct { get; set; }
        public bool TemplateStoredInSharedFolder { get; set; }
        //If a shared folder, then this path would point to it (folder must exist)
        public string TemplateSharedFolderPath { get; set; }
        //Set this to "Duration", "Event Count", or "Duration and Event Count" (logic AND)
        public string ActivityType { get; set; }
        //If time greater than or equal to this amount has elapsed and no new entry requested - a pop up appears.
        public bool EnableAlarm { get; set; }
        /// <summary>
        /// Used only when EnableAlarm is true; it is the elapsed-time threshold that triggers the
        /// pop-up.
        /// </summary>
        public decimal AlarmDuration { get; set; }
        //Facility Label
        public string LMIRName { get; set; }
        public string LMIREmail { get; set; }
        public string LMIRCompany { get; set; }
        public string LMIRDescription { get; set; }
        /// <summary>
        /// Each Required flag pairs with the LMIR label of the same suffix above.
        /// </summary>
        public bool LMIRNameRequired { get; set; }
        public bool LMIREmailRequired { get; set; }
        public bool LMIRCompanyRequired { get; set; }
        public bool PromptForInvoice { get; set; }
        public string DefaultPriority { get; set; }
        public bool LMIRDescriptionRequired { get; set; }
        //Available Colors in Form
        public List<ColorSettings> ColorSettings { get; set; }
        //Misc Settings
        public bool RecordHistory { get; set; }
        //Email or History or Both
        public string HistoryType { get; set; }
        public string DefaultCategory { get; set; }
        public bool NotifyOwnersByEmail { get; set; }
        public bool OpenQueueAutomatically { get; set; }
        public bool PlayAlertSound { get; set; }
        public bool DisplayQueueAlert { get; set; }
        //desired duration - StatusUpdate
        public decimal StatusUpdatePromptDuration { get; set; }
        //This Guid refers to the queue.
        public Guid TeamId { get; set; }
        //window formatting
        public string LayoutXml { get; set; }
        public FormSettings FormSettings { get; set; }

        /// <summary>
        /// Newtonsoft.Json runs this constructor before applying JSON values, so a stored
        /// TicketSystem overrides "Parachute" and absent properties keep these defaults.
        /// </summary>
        public ConfigurationItem()
        {
            TicketSystem = "Parachute";
            // Starting with empty lists lets callers add colours without a null check when the
            // JSON omits them; an explicit null in the JSON still replaces the list.
            this.ColorSettings = new List<ColorSettings>();
            // FormSettings is never null on a new instance, so FormSettings.FormConfig is
            // reachable without checks unless the JSON sets it to null.
            this.FormSettings = new FormSettings();
        }
    }

    public class FormSettings
    {
        public string TemplateData { get; set; }
        public List<FormConfig> FormConfig { get; set; }

        /// <summary>
        /// Default is an empty FormConfig list, while TemplateData stays null.
        /// </summary>
        public FormSettings()
        {
            this.FormConfig = new List<FormConfig>();
        }
    }

    public class FormConfig
    {        
        public string Name { get; set; }
        public string Url { get; set; }
    }
}
