/*
 * Reads and writes tickets and contracts kept in two framework custom tables, "Service" and
 * "Support". It also offers contact, pick-list and field lookups. The constructor stores the
 * framework in a static field and calls InitCustomTables, which resolves both tables and caches
 * one field descriptor per known field by display name; LoadedCustomTable and LoadedFields record
 * whether that worked. Reads fetch a record by ID and turn a field into text through GetValue,
 * while writes convert text by field type in SetValue and then call Update on the entity.
 * UpdateServiceRecord saves a ticket and then recomputes hours used, incident count and remaining
 * hours on the linked support record, while query methods build filter-criteria arrays and return
 * framework lists, or null or empty results after logging a failure.
 */
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using Act.Framework.PickLists;
using Act.Framework.Users;
using Act.Shared.Collections;
using GALVONIX.DataStruct;
using Keystroke.Utilities.PRILEDOR;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace GALVONIX
{
    /// <summary>
    /// Most methods use the cached managers and descriptors set up by InitCustomTables and do not
    /// check them for null, so they depend on both tables having loaded.
    /// </summary>
    public class CustomTableManager
    {
        /// <summary>
        /// All instance methods read this static field, so building a second instance with another
        /// framework also redirects the queries of every earlier instance.
        /// </summary>
        static ActFramework framework;
        /// <summary>
        /// Taken from Logger.GetInstance in the constructor. Most failure paths in this class write
        /// here and return a default value instead of throwing.
        /// </summary>
        Logger priledorLogger;
        /// <summary>
        /// InitCustomTables sets both descriptors and both managers. A manager stays null when its
        /// table is missing, because that method returns at the first failed step.
        /// </summary>
        public Act.Framework.CustomEntities.CustomEntityDescriptor cedServiceCustomTable;
        public Act.Framework.CustomEntities.CustomEntityDescriptor cedSupportCustomTable;
        public Act.Framework.CustomEntities.CustomSubEntityManager<CustomSubEntity> ServiceCustomTable;
        public Act.Framework.CustomEntities.CustomSubEntityManager<CustomSubEntity> SupportCustomTable;
        /// <summary>
        /// The cefdSR fields come from the Service table through GetCFD, and the cefdSP fields come
        /// from the Support table through priledor_GetCFDByName. A name that is not found leaves
        /// its field null, and SetValue and GetValue then receive a null descriptor.
        /// </summary>
        public CustomEntityFieldDescriptor
            cefdSRSupportID,
            cefdSRIncidentDate,
            cefdSRIncidentDescription,
            cefdSRIncidentDuration,
            cefdSRIncidentMemo,
            cefdSRResolvedYN,
            cefdSRCompleted,
            cefdSRServiceID,
            cefdSRBilled,
            cefdSRBillable,
            cefdSRInvoiceNumber,
            cefdSRTicketNumber,
            cefdSRStatus,
            cefdSRTicketOwner,
            cefdSRFollowupActivity,
            cefdSPCompleted,
            cefdSPSupportName,
            cefdSPContractHours,
            cefdSPRemainingHours,
            cefdSPRenewalDate,
            cefdSPHoursUsed,
            cefdSRCustomerNotes,
            cefdSRCategory,
            cefdSPSupportStatus,
            cefdSPIncidentCount,
            cefdSPContractType;
        bool _LoadedCustomTable;
        bool _LoadedFields;

        /// <summary>
        /// Only InitCustomTables clears this flag, when either table or its manager is missing.
        /// Nothing sets it back to true after construction.
        /// </summary>
        public bool LoadedCustomTable { get => _LoadedCustomTable; private set => _LoadedCustomTable = value; }
        /// <summary>
        /// Cleared by any miss in GetCFD, priledor_GetCFDByName or GetContactFieldDescriptor. That
        /// includes misses in calls made long after construction, such as GetContacts with an
        /// unknown date field or UpdateServiceRecord's lookups by name.
        /// </summary>
        public bool LoadedFields { get => _LoadedFields; private set => _LoadedFields = value; }

        /// <summary>
        /// Both flags start true and are cleared by InitCustomTables or by any later failed field
        /// lookup. Callers read them to see whether every table and field was found.
        /// </summary>
        public CustomTableManager(ActFramework framework)
        {
            //Get PRILEDOR Logger
            priledorLogger = Logger.GetInstance;
            // Both flags are set before InitCustomTables runs, so that method and the field
            // lookups can only clear them.
            LoadedCustomTable = true;
            LoadedFields = true;
            // The framework is static, so every instance shares the one passed to the most recent
            // constructor.
            CustomTableManager.framework = framework;
            // InitCustomTables reads the static framework, so it must run after the assignment
            // above.
            InitCustomTables();
        }

        public string GetEmailAddress(Contact contact)
        {
            // Returns the contact's ValidEmailAddress property as it is. A null contact throws to
            // the caller.
            return contact.ValidEmailAddress;
        }

        /// <summary>
        /// Walks the named table's field descriptors and keeps the display names of those typed
        /// Date, DateTime or MonthDay. The result keeps the framework's field order.
        /// </summary>
        public List<string> GetDateFieldsByTableName(string name)
        {
            // A null or empty name returns before any framework call. An unknown name is passed to
            // the framework with no catch around it.
            if (string.IsNullOrEmpty(name))
                return new List<string>();
            List<string> retList = new List<string>();
            CustomEntityDescriptor customEntityDescriptor = framework.CustomEntities.GetEntityDescriptor(name);
            CustomSubEntityManager<CustomSubEntity> csem = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(customEntityDescriptor);
            foreach (Act.Framework.ComponentModel.DBFieldDescriptor dbfd in csem.GetFieldDescriptors())
                if (dbfd.ACTFieldType == Act.Framework.Database.FieldDataType.Date || dbfd.ACTFieldType == Act.Framework.Database.FieldDataType.DateTime || dbfd.ACTFieldType == Act.Framework.Database.FieldDataType.MonthDay)
                    retList.Add(dbfd.DisplayName);
            return retList;
        }

        /// <summary>
        /// Returns null on any failure, including an empty field, text that is not a Guid, or no
        /// matching activity instance.
        /// </summary>
        public Activity GetFollowupActivity(CustomSubEntity gsr)
        {
            try
            {
                // The field holds the ActivityId text that UpdateServiceRecord writes. Guid.Parse
                // rejects the empty string GetValue gives for an unset field, and the catch turns
                // that into null.
                var actid = Guid.Parse(GetValue(cefdSRFollowupActivity, gsr));
                var activities = framework.Activities.GetActivityInstancesByActivityId(new Guid[] { actid });
                // Only the first instance is returned. An empty result throws on indexing and also
                // ends in null.
                return activities[0];
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Returns each item's Value from the "Q-CATEGORY" pick list, in list order. Nothing here
        /// catches a failed lookup, so the exception reaches the caller, unlike in
        /// GetTicketStatusOptions.
        /// </summary>
        public List<string> GetCategories()
        {
            List<string> ls = new List<string>();
            var pl = framework.PickLists.GetPickListByName("Q-CATEGORY");
            foreach (PickListItem pli in pl.Items)
            {
                // Value is used here, whereas GetTicketStatusOptions and LoadTicketOwners use the
                // item's own ToString.
                ls.Add(pli.Value.ToString());
            }
            return ls;
        }

        /// <summary>
        /// Same steps as GetCategories, applied to the "Q-PRIORITY" pick list, with no catch
        /// either.
        /// </summary>
        public List<string> GetPriorities()
        {
            List<string> ls = new List<string>();
            var pl = framework.PickLists.GetPickListByName("Q-PRIORITY");
            foreach (PickListItem pli in pl.Items)
            {
                ls.Add(pli.Value.ToString());
            }
            return ls;
        }

        //Get the customer notes tied to the given guid
        public string GetCustomerNotes(Guid serviceRecordId)
        {
            // An unknown ID makes GetServiceRecordByID log and return null, and that null is
            // passed on to GetValue.
            CustomSubEntity gsr = GetServiceRecordByID(serviceRecordId);
            return GetValue(cefdSRCustomerNotes, gsr);
        }

        public DateTime GetTicketDate(Guid serviceRecordId)
        {
            CustomSubEntity gsr = GetServiceRecordByID(serviceRecordId);
            // GetValue formats the stored value with ToString, so parsing it back uses the same
            // current culture. An empty field gives "", which DateTime.Parse rejects with an
            // exception to the caller.
            return DateTime.Parse(GetValue(cefdSRIncidentDate, gsr));
        }
        
        /// <summary>
        /// Same steps as GetDateFieldsByTableName, but keeps every field whatever its type.
        /// </summary>
        public List<string> GetAllFieldsByTableName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return new List<string>();
            List<string> retList = new List<string>();
            CustomEntityDescriptor customEntityDescriptor = framework.CustomEntities.GetEntityDescriptor(name);
            CustomSubEntityManager<CustomSubEntity> csem = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(customEntityDescriptor);
            foreach (Act.Framework.ComponentModel.DBFieldDescriptor dbfd in csem.GetFieldDescriptors())
                retList.Add(dbfd.DisplayName);
            return retList;
        }

        //Takes a list of filter criteria and outputs the actual value of the field, given the
        //field type
        List<IFilterCriteria> createCriteriaList(List<CustomFilterCriteria> crits, CRecordType crt)
        {
            List<IFilterCriteria> filterCriteria = new List<IFilterCriteria>();
            // A null list gives no criteria, so the caller's own date filter is the only one that
            // applies.
            if (crits == null)
                return filterCriteria;
            foreach(CustomFilterCriteria c in crits)
            {
                MutableEntityFieldDescriptor fieldDescriptor = null;
                if (crt == CRecordType.CustomField)
                    fieldDescriptor = GetCFD(c.FieldName);
                else
                    fieldDescriptor = GetContactFieldDescriptor(c.FieldName);
                ComparisonFilterCriteria cfc = null;
                // Like patterns are built as quoted text with % wildcards. For example, operator
                // "StartsWith" with value "Bo" gives Like with the text 'Bo%', quotes included.
                // "isnull/empty" compares with "", and "isnotnull/empty" passes the raw text <> ''
                // to CompareWith.
                if (c.ComparisonOperator.ToLower() == "equalto")
                    cfc = new ComparisonFilterCriteria(fieldDescriptor, ComparisonFilterCriteria.Operation.EqualTo, c.Value);
                else if (c.ComparisonOperator.ToLower() == "startswith")
                    cfc = new ComparisonFilterCriteria(fieldDescriptor, ComparisonFilterCriteria.Operation.Like, "'" + c.Value + "%'");
                else if (c.ComparisonOperator.ToLower() == "endswith")
                    cfc = new ComparisonFilterCriteria(fieldDescriptor, ComparisonFilterCriteria.Operation.Like, "'%" + c.Value + "'");
                else if (c.ComparisonOperator.ToLower() == "contains")
                    cfc = new ComparisonFilterCriteria(fieldDescriptor, ComparisonFilterCriteria.Operation.Like, "'%" + c.Value + "%'");
                else if (c.ComparisonOperator.ToLower() == "valueishigherthan")
                    cfc = new ComparisonFilterCriteria(fieldDescriptor, ComparisonFilterCriteria.Operation.GreaterThan, c.Value);
                else if (c.ComparisonOperator.ToLower() == "isnull/empty")
                    cfc = new ComparisonFilterCriteria(fieldDescriptor, ComparisonFilterCriteria.Operation.EqualTo, "");
                else if (c.ComparisonOperator.ToLower() == "isnotnull/empty")
                    cfc = new ComparisonFilterCriteria(fieldDescriptor, ComparisonFilterCriteria.Operation.CompareWith, "<> ''");
                // cfc stays null only when the operator matched none of the names above.
                if(cfc != null)
                    filterCriteria.Add(cfc);
            }
            return filterCriteria;
        }

        /// <summary>
        /// Finds contacts whose date field falls on the day renewalDays after today, narrowed by
        /// the caller's criteria, which are resolved as contact fields. A MonthDay field is matched
        /// on today's month and day instead, so renewalDays has no effect on it.
        /// </summary>
        public ContactList GetContacts(int renewalDays, string dateField, List<CustomFilterCriteria> criteria)
        {
            // The logged text is the target date at midnight, for example "15d00h00m".
            priledorLogger.Log("Finding contacts using filter: " + (DateTime.Now.Date + TimeSpan.FromDays(renewalDays)).ToString("dd'd'hh'h'mm'm'"));
            List<IFilterCriteria> crits = createCriteriaList(criteria, CRecordType.Contact);
            // A miss here also clears LoadedFields, through GetContactFieldDescriptor.
            ContactFieldDescriptor fieldDescriptor = GetContactFieldDescriptor(dateField);
            if (fieldDescriptor != null)
            {
                if(fieldDescriptor.ACTFieldType == Act.Framework.Database.FieldDataType.MonthDay)
                {
                    // Month and day are zero-padded to two digits. For example, 5 March gives "03"
                    // and "05", and the In criterion receives the single text '03-05 with one
                    // leading quote.
                    DateTime now = DateTime.Now;
                    string month = "";
                    if (now.Month < 10)
                        month = "0" + now.Month;
                    else
                        month = now.Month.ToString();
                    string day = "";
                    if (now.Day < 10)
                        day = "0" + now.Day;
                    else
                        day = now.Day.ToString();
                    crits.Add(new InFilterCriteria(fieldDescriptor, new string[] { "'" + month + "-" + day }));
                }
                else
                    crits.Add(new DateFilterCriteria(fieldDescriptor, (DateTime.Now + TimeSpan.FromDays(renewalDays)).Date, (DateTime.Now + TimeSpan.FromDays(renewalDays)).Date));
            }
            else
            {
                // Returning here skips the contact query entirely, and the field name is not part
                // of the log text.
                priledorLogger.Log("Error: No date field found matching name: ", LogLevel.ERROR);
                return null;
            }
            // Returns null both when no contact matches and when the date field is missing. An
            // empty list is never returned.
            ContactList cl = framework.Contacts.GetContacts(new SortCriteria[] { }, crits.ToArray());
            if (cl == null || cl.Count == 0)
            {
                priledorLogger.Log("No contacts found.");
                return null;
            }
            priledorLogger.Log("Found " + cl.Count.ToString() + " contacts.");
            return cl;
        }

        /// <summary>
        /// Returns -999 when the ticket has no support link or the linked contract cannot be
        /// loaded.
        /// </summary>
        public double GetRemainingContractTime(Guid serviceRecordId)
        {
            //First, get the value of the support record field
            string suppId = GetValue(cefdSRSupportID, GetServiceRecordByID(serviceRecordId));
            // The support field stores the linked support record's Guid as text, written by
            // AttachServiceToSupportRecord. An unset field reads as "", so the method ends at
            // -999.
            if (suppId != null && suppId != "")
            {
                // Text that is not a Guid throws from Guid.Parse to the caller, because nothing
                // here catches it. Remaining Hours is read with Double.Parse, so an empty value
                // there also throws instead of giving -999.
                CustomSubEntity supportRecord = GetSupportRecordByID(Guid.Parse(suppId));
                //Get remaining hours
                if (supportRecord != null)
                    return Double.Parse(GetValue(cefdSPRemainingHours, supportRecord));
            }
            return -999;
        }

        /// <summary>
        /// Returns null and logs when the table name or the ID is unknown.
        /// </summary>
        public CustomSubEntity GetCustomEntityByID(Guid id, string customEntityName)
        {
            try
            {
                var desc = framework.CustomEntities.GetEntityDescriptor(customEntityName);
                var lse = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(desc);
                // Unlike GetServiceRecordByID, this resolves the descriptor and manager on every
                // call rather than using a cached manager, so it works for any custom table name.
                CustomEntityList<CustomSubEntity> le = lse.GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { id });
                return le[0];
            }
            catch(Exception ex)
            {
                priledorLogger.Log("Error getting custom entity: " + ex.Message, LogLevel.ERROR);
            }
            return null;
        }

        /// <summary>
        /// Finds the contact field by display name, ignoring case. A miss returns null and, through
        /// GetContactFieldDescriptor, clears LoadedFields.
        /// </summary>
        public object GetContactFieldValue(string fieldName, Act.Framework.Contacts.Contact contact)
        {
            ContactFieldDescriptor cfd = GetContactFieldDescriptor(fieldName);
            if (cfd != null)
                return cfd.GetValue(contact);
            return null;
        }

        /// <summary>
        /// Resolves the field by display name in the named table on each call, so it works for
        /// tables beyond Service and Support. An unknown field or table returns null.
        /// </summary>
        public object GetCustomFieldValue(string fieldName, string customEntityName, CustomSubEntity entity)
        {
            MutableEntityFieldDescriptor mefd = GetCEFDForTemplate(fieldName, customEntityName);
            if (mefd != null)
                return mefd.GetValue(entity);
            return null;
        }

        /// <summary>
        /// Uses the cached Support manager. An unknown ID leaves an empty list, indexing it throws,
        /// and the catch logs and returns null.
        /// </summary>
        public CustomSubEntity GetSupportRecordByID(Guid id)
        {
            try
            {
                CustomEntityList<CustomSubEntity> le = SupportCustomTable.GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { id });
                return le[0];
            }
            catch(Exception ex)
            {
                priledorLogger.Log("Error getting support entity: " + ex.Message, LogLevel.ERROR);
            }
            return null;
        }

        /// <summary>
        /// Field names match without regard to case. This returns null when no field matches or the
        /// table lookup fails.
        /// </summary>
        public MutableEntityFieldDescriptor GetCEFDForTemplate(string fieldName, string customEntityName)
        {
            try
            {
                var customEntityDescriptor = framework.CustomEntities.GetEntityDescriptor(customEntityName);
                CustomEntityFieldDescriptor[] flds = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(customEntityDescriptor).GetCustomEntityFieldDescriptors();
                MutableEntityFieldDescriptor ret_props = null;
                foreach (MutableEntityFieldDescriptor mefd in flds)
                {
                    // A null fieldName throws at ToLower once any field exists. The catch treats
                    // that the same as a miss and returns null.
                    if (mefd.DisplayName.ToLower() == fieldName.ToLower())
                    {
                        ret_props = mefd;
                        break;
                    }
                }
                return ret_props;
            }
            catch(Exception ex)
            {
                priledorLogger.Log("Error getting CEF descriptor: " + ex.Message);
            }
            return null;
        }

        public bool DoesServiceRecordExist(Guid id)
        {
            // Relies on GetServiceRecordByID, so asking about a missing record also writes an
            // error log entry.
            if (GetServiceRecordByID(id) != null)
                return true;
            return false;
        }

        /// <summary>
        /// Any failure, such as a missing pick list, is logged and gives an empty list.
        /// </summary>
        public List<string> GetTicketStatusOptions()
        {
            List<string> statusOptions = new List<string>();
            try
            {
                PickList pickList = framework.PickLists.GetPickListByName("Service-Record-Status");
                foreach (PickListItem listitem in pickList.Items)
                {
                    // Items are added in pick-list order, using each item's ToString.
                    statusOptions.Add(listitem.ToString());
                }
            }
            catch (Exception e)
            {
                priledorLogger.Log("ERROR: " + e.Message, LogLevel.ERROR);
            }
            return statusOptions;
        }

        /// <summary>
        /// Returns the first contact field whose display name matches, ignoring case, typed as the
        /// base descriptor. A null name throws from ToLower to the caller once any field exists.
        /// </summary>
        public MutableEntityFieldDescriptor GetContactField(string name)
        {
            ContactFieldDescriptor[] fds = framework.Contacts.GetContactFieldDescriptors();
            for (int i = 0; i < fds.Length; i++)
            {
                ContactFieldDescriptor ret_props = fds[i];
                if (ret_props.DisplayName.ToLower() == name.ToLower())
                {
                    return ret_props;
                }
            }
            priledorLogger.Log("Error finding contact field with name: " + name, LogLevel.ERROR);
            return null;
        }

        public string GetCurrentUserName()
        {
            // Uses the display text of the contact record behind the logged-in user.
            // CreateServiceRecord stores this text as the ticket owner, and the owner filters
            // compare against the same text.
            return framework.CurrentUser.Contact.ToString();
        }

        public string GetTicketNumber(Guid serviceRecordId)
        {
            // These single-field readers return "" for an empty field. An unknown ID passes null
            // on to GetValue after GetServiceRecordByID has logged it.
            CustomSubEntity gsr = GetServiceRecordByID(serviceRecordId);
            return GetValue(cefdSRTicketNumber, gsr);
        }

        public string GetTicketStatus(Guid serviceRecordId)
        {
            CustomSubEntity gsr = GetServiceRecordByID(serviceRecordId);
            return GetValue(cefdSRStatus, gsr);
        }

        public string GetTicketOwner(Guid serviceRecordId)
        {
            CustomSubEntity gsr = GetServiceRecordByID(serviceRecordId);
            return GetValue(cefdSRTicketOwner, gsr);
        }

        /// <summary>
        /// Same pattern as GetTicketStatusOptions, applied to the "Ticket Owner" pick list: a
        /// failure is logged and gives an empty list.
        /// </summary>
        public List<string> LoadTicketOwners()
        {
            List<string> ticketOwners = new List<string>();
            try
            {
                PickList pickList = framework.PickLists.GetPickListByName("Ticket Owner");
                foreach (PickListItem listitem in pickList.Items)
                {
                    ticketOwners.Add(listitem.ToString());
                }
            }
            catch (Exception e)
            {
                priledorLogger.Log("ERROR: " + e.Message, LogLevel.ERROR);
            }
            return ticketOwners;
        }

        //Initializes PRILEDOR variables
        void InitCustomTables()
        {
            //Set up custom tables for each module
            cedServiceCustomTable = framework.CustomEntities.GetEntityDescriptor("Service");
            // Both descriptors are fetched before either is checked, so cedSupportCustomTable is
            // set even when the Service table turns out to be missing.
            cedSupportCustomTable = framework.CustomEntities.GetEntityDescriptor("Support");

            // Each check returns at once. A missing Service table therefore leaves both managers
            // and every field descriptor null. The field lookups below run only when both tables
            // and both managers were found.
            if (cedServiceCustomTable == null)
            {
                LoadedCustomTable = false;
                return;
            }
            ServiceCustomTable = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(cedServiceCustomTable);
            if (ServiceCustomTable == null)
            {
                LoadedCustomTable = false;
                return;
            }
            if (cedSupportCustomTable == null)
            {
                LoadedCustomTable = false;
                return;
            }
            SupportCustomTable = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(cedSupportCustomTable);
            if (SupportCustomTable == null)
            {
                LoadedCustomTable = false;
                return;
            }
            priledorLogger.Log("Loaded custom tables.");

            //Service Records
            cefdSRIncidentDate = GetCFD("Incident Date");
            // Each GetCFD miss logs and clears LoadedFields, but loading goes on, so one missing
            // field does not stop the others from being resolved.
            cefdSRIncidentDescription = GetCFD("Incident Description");
            // The Service field named "Support" holds the linked support record's Guid as text.
            // IsTicketLinkedToSupport, GetLinkedSupportContract and UpdateServiceRecord read it.
            cefdSRSupportID = GetCFD("Support");
            cefdSRIncidentDuration = GetCFD("Incident Duration (Min)");
            cefdSRIncidentMemo = GetCFD("Incident Memo");
            cefdSRResolvedYN = GetCFD("Resolved Y/N");
            cefdSRCompleted = GetCFD("Completed");
            cefdSRServiceID = GetCFD("Service Record ID");
            cefdSRBilled = GetCFD("Billed");
            cefdSRBillable = GetCFD("Billable");
            cefdSRTicketNumber = GetCFD("Ticket Number");
            cefdSRStatus = GetCFD("Ticket Status");
            cefdSRTicketOwner = GetCFD("Ticket Owner");
            cefdSRInvoiceNumber = GetCFD("Invoice Number");
            cefdSRCustomerNotes = GetCFD("Customer Notes");
            cefdSRCategory = GetCFD("Ticket Category");
            cefdSRFollowupActivity = GetCFD("Latest Follow Up Activity");
            //Support Records
            cefdSPCompleted = priledor_GetCFDByName("Completed");
            // These lookups use priledor_GetCFDByName, which searches the Support table.
            // "Completed" exists in both tables and is resolved separately into cefdSRCompleted
            // and cefdSPCompleted.
            cefdSPSupportStatus = priledor_GetCFDByName("Support Status");
            cefdSPSupportName = priledor_GetCFDByName("Support Name");
            cefdSPContractHours = priledor_GetCFDByName("Contract Hours");
            cefdSPRemainingHours = priledor_GetCFDByName("Remaining Hours");
            cefdSPHoursUsed = priledor_GetCFDByName("Hours Used");
            cefdSPIncidentCount = priledor_GetCFDByName("Incident Count");
            cefdSPContractType = priledor_GetCFDByName("Support Type");
            cefdSPRenewalDate = priledor_GetCFDByName("Renewal Date");
            // This message is logged even when some field lookups failed. LoadedFields shows
            // whether all of them succeeded.
            priledorLogger.Log("Loaded custom table fields.");
        }

        /// <summary>
        /// Both an empty support field and the empty Guid mean the ticket is not linked. A value
        /// that cannot be parsed is logged and also gives false.
        /// </summary>
        public bool IsTicketLinkedToSupport(Guid id)
        {
            try
            {
                // GetServiceRecordByID returns null for an unknown ID. Whatever GetValue then
                // throws lands in the catch below and gives false.
                string suppId = GetValue(cefdSRSupportID, GetServiceRecordByID(id));
                if (string.IsNullOrEmpty(suppId))
                    return false;
                if (Guid.Parse(suppId) == Guid.Empty)
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                priledorLogger.Log("Error checking support link of service record: " + ex.Message, LogLevel.ERROR);
            }
            return false;
        }

        /// <summary>
        /// An empty or unparsable support field makes Guid.Parse throw, so an unlinked ticket is
        /// logged as an error and returns null. That is the same result as a linked ID with no
        /// matching record.
        /// </summary>
        public CustomSubEntity GetLinkedSupportContract(Guid id)
        {
            try
            {
                string suppId = GetValue(cefdSRSupportID, GetServiceRecordByID(id));
                return GetSupportRecordByID(Guid.Parse(suppId));
            }
            catch (Exception ex)
            {
                priledorLogger.Log("Error loading linked support contract: " + ex.Message, LogLevel.ERROR);
            }
            return null;
        }

        /// <summary>
        /// Unlike GetContactField, a miss here is not logged but clears LoadedFields, even after
        /// construction.
        /// </summary>
        ContactFieldDescriptor GetContactFieldDescriptor(string name)
        {
            // Searches every contact field by display name, ignoring case, and returns the first
            // match.
            ContactFieldDescriptor[] fds = framework.Contacts.GetContactFieldDescriptors();
            for (int i = 0; i < fds.Length; i++)
            {
                ContactFieldDescriptor ret_props = fds[i];
                if (ret_props.DisplayName.ToLower() == name.ToLower())
                    return ret_props;
            }
            LoadedFields = false;
            return null;
        }

        /// <summary>
        /// Writes converted text into one field of an in-memory entity. Nothing is stored until the
        /// caller calls Update on that entity, which every writer in this class does after its last
        /// SetValue.
        /// </summary>
        void SetValue(string value, Act.Framework.MutableEntities.MutableEntityFieldDescriptor mefd, Act.Framework.Entities.Entity e)
        {
            try
            {
                // The field type decides how the text is converted: plain text, a parsed date, a
                // decimal, an int or a boolean. Types not listed are left unchanged without any
                // log entry. Each conversion failure is logged and never thrown, so callers go on
                // with the next field.
                switch ((int)mefd.ACTFieldType)
                {
                    case (int)FieldDataType.Character:
                    case (int)FieldDataType.Email:
                    case (int)FieldDataType.Phone:
                    case (int)FieldDataType.Url:
                    case (int)FieldDataType.Memo:
                    case 6:
                    case (int)FieldDataType.Collection:
                    case 17:
                        try
                        {
                            mefd.SetValue(e, value);
                        }
                        catch (Exception ex)
                        {
                            LogSetValueError(mefd, ex);
                        }
                        break;
                    case (int)FieldDataType.Date:
                    case (int)FieldDataType.Time:
                    case (int)FieldDataType.DateTime:
                    case (int)FieldDataType.MonthDay:
                        try
                        {
                            // The date is parsed with the current culture, the same one used by
                            // the DateTime.ToString() callers that feed it.
                            DateTime? date = DateTime.Parse(value);
                            mefd.SetValue(e, date);
                        }
                        catch (Exception ex)
                        {
                            LogSetValueError(mefd, ex);
                        }
                        break;
                    case (int)FieldDataType.Currency:
                    case (int)FieldDataType.Decimal:
                        try
                        {
                            // Convert.ToDecimal reads the text in the current culture, the same
                            // culture decimal.ToString uses in UpdateServiceRecord. For example, a
                            // duration of 30 is written as "30" and stored as 30. An empty string
                            // throws, is logged, and leaves the field unchanged.
                            decimal number = Convert.ToDecimal(value);
                            mefd.SetValue(e, number);
                        }
                        catch (Exception ex)
                        {
                            LogSetValueError(mefd, ex);
                        }
                        break;
                    case (int)FieldDataType.Number:
                        try
                        {
                            // Text with a fraction such as "1.5" fails Convert.ToInt32. The
                            // failure is logged and the field keeps its old value.
                            int number = Convert.ToInt32(value);
                            mefd.SetValue(e, number);
                        }
                        catch (Exception ex)
                        {
                            LogSetValueError(mefd, ex);
                        }
                        break;
                    case (int)FieldDataType.YesNo:
                        try
                        {
                            // "yes" and "true" in any case, or "1", give true. Anything else,
                            // including an empty string, gives false. bool.ToString() yields
                            // "True", so values written from bools read as true.
                            if (value.ToUpper().Equals("YES") || value.ToUpper().Equals("TRUE") || value.Equals("1"))
                                mefd.SetValue(e, true);
                            else
                                mefd.SetValue(e, false);
                        }
                        catch (Exception ex)
                        {
                            LogSetValueError(mefd, ex);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers a null mefd, for example a field GetCFD could not find,
                // whose ACTFieldType access throws. LogSetValueError handles that null through
                // mefd?.ToString().
                LogSetValueError(mefd, ex);
            }
        }

        void LogSetValueError(Act.Framework.MutableEntities.MutableEntityFieldDescriptor mefd, Exception ex)
        {
            // Logs at error level with the descriptor's ToString text, which is empty for a null
            // descriptor, and the exception message.
            priledorLogger.Log("Error setting value for field " + mefd?.ToString() + ": " + ex.Message, LogLevel.ERROR);
        }

        /// <summary>
        /// Lists the name and display name of each custom sub-entity table the framework reports.
        /// </summary>
        public List<CustomTableObject> GetAllCustomTables()
        {
            List<CustomTableObject> tables = new List<CustomTableObject>();
            try
            {
                foreach (CustomEntityDescriptor ced in framework.CustomEntities.GetCustomSubEntities())
                {
                    tables.Add(new CustomTableObject() { Name = ced.Name, DisplayName = ced.DisplayName });
                }
            }
            catch { }
            return tables;
        }

        //Gets the fields in the "Contact" module (default)
        public List<string> GetContactFields()
        {
            return framework.Contacts.GetContactFieldDescriptors().Select(cfd => cfd.DisplayName).ToList();
        }

        //Gets all the contact field descriptors
        public List<Act.Framework.MutableEntities.MutableEntityFieldDescriptor> GetContactFieldDescriptors()
        {
            // Returns the contact module's field descriptors as the base mutable type, so they can
            // be used with SetValue or in filters.
            return framework.Contacts.GetMutableEntityFieldDescriptors().ToList();
        }

        /// <summary>
        /// Resolves the named table on every call. Any failure, including an unknown name, gives an
        /// empty list without a log entry.
        /// </summary>
        public List<Act.Framework.MutableEntities.MutableEntityFieldDescriptor> GetCustomFieldDescriptors(
            string templateName)
        {
            try
            {
                CustomEntityDescriptor customEntityDescriptor = framework.CustomEntities.GetEntityDescriptor(templateName);
                CustomSubEntityManager<CustomSubEntity> CE = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(
                    customEntityDescriptor);
                return CE.GetMutableEntityFieldDescriptors().ToList();
            }
            catch { }
            // Reached only after an exception, so an empty result can mean either a failed lookup
            // or a table with no fields.
            return new List<MutableEntityFieldDescriptor>();
        }

        public List<string> GetCustomTableFields()
        {
            // Lists display names from the cached Service manager. Throws to the caller when that
            // manager was not loaded.
            return ServiceCustomTable.GetFieldDescriptors().Select(fd => fd.DisplayName).ToList();
        }

        //Creates a service record
        public Guid CreateServiceRecord(Contact c, string ticketNumber, string ticketTitle, string helpTopic, string helpTopicCategory, QueueItem qi)
        {
            try
            {
                CompanyList cl = null;
                // The new entity exists only in memory until the Update call below, so all the
                // links and fields set before it are written in one save.
                CustomSubEntity gsr = ServiceCustomTable.CreateCustomEntity();
                priledorLogger.Log("Creating service record.");
                priledorLogger.Log("Linking contact and company to service record.", LogLevel.DEBUG);
                if (c != null)
                {
                    gsr.SetContacts(framework.Contacts.GetContactAsContactList(c));
                    // The company is found through the contact's CompanyID. Without a contact, no
                    // company is linked.
                    cl = framework.Companies.GetCompaniesByID(new SortCriteria[] { }, new[] { c.CompanyID });
                }
                if (cl != null && cl.Count > 0)
                    gsr.SetCompanies(cl);
                priledorLogger.Log("Linked contact and company to service record.", LogLevel.DEBUG);
                priledorLogger.Log("Setting service record fields.");

                DateTime now = DateTime.Now;
                // Defaults are written first. When qi is given, its values then overwrite
                // category, priority, description, date and status, and fill the customer notes
                // and memo.
                SetValue(now.ToString(), cefdSRIncidentDate, gsr);
                SetValue(ticketTitle, cefdSRIncidentDescription, gsr);
                // The duration starts at "0". UpdateServiceRecord's totals skip it because it is
                // not above 0.1.
                SetValue("0", cefdSRIncidentDuration, gsr);
                SetValue(ticketNumber, cefdSRTicketNumber, gsr);
                SetValue(GetCurrentUserName(), cefdSRTicketOwner, gsr);
                SetValue("Open", cefdSRStatus, gsr);
                SetValue(helpTopicCategory, cefdSRCategory, gsr);
                // helpTopic goes into the Priority field, which has no cached descriptor and is
                // looked up by name on each call. A missing field makes GetCFD log and clear
                // LoadedFields, and SetValue then logs again for the null descriptor.
                SetValue(helpTopic, GetCFD("Priority"), gsr);
                if (qi != null)
                {
                    SetValue(qi.Category, cefdSRCategory, gsr);
                    SetValue(qi.Priority, GetCFD("Priority"), gsr);
                    SetValue(qi.Description, cefdSRIncidentDescription, gsr);
                    DateTime dt = qi.Date;
                    // The queue item date is converted to local time before it is stored as text.
                    dt = dt.ToLocalTime();
                    SetValue(dt.ToString(), cefdSRIncidentDate, gsr);
                    SetValue(qi.CustomerNotes, cefdSRCustomerNotes, gsr);
                    SetValue(qi.QueueItemNotes, cefdSRIncidentMemo, gsr);
                    SetValue(qi.Status, cefdSRStatus, gsr);
                }
                priledorLogger.Log("Service record fields set.");
                priledorLogger.Log("Saving service record.");
                // Nothing is saved until this Update. Any exception before it leaves no record and
                // returns Guid.Empty.
                gsr.Update();
                priledorLogger.Log("Successfully saved service record.");
                // Returns Guid.Empty on any failure, so callers must check it before use.
                return gsr.ID;
            }
            catch(Exception e)
            {
                priledorLogger.Log("Error saving service record: " + e.Message, LogLevel.ERROR);
                return Guid.Empty;
            }
        }

        public CustomEntityFieldDescriptor[] GetServiceFields()
        {
            // Throws to the caller when the Service manager was not loaded, because nothing checks
            // it for null.
            return ServiceCustomTable.GetCustomEntityFieldDescriptors();
        }

        /// <summary>
        /// Returns the first Service field whose display name matches, ignoring case. It returns
        /// null, logs the miss and clears LoadedFields when none matches or the lookup throws.
        /// </summary>
        public CustomEntityFieldDescriptor GetCFD(string name)
        {
            //Get all the fields in the Service Record custom table
            try
            {
                // A null name or a missing manager throws inside this loop. The empty catch treats
                // that as a miss.
                foreach (CustomEntityFieldDescriptor props in ServiceCustomTable.GetCustomEntityFieldDescriptors())
                {
                    if (props.DisplayName.ToLower() == name.ToLower())
                        return props;
                }
            }
            catch { }
            priledorLogger.Log("Error finding support field with name: " + name, LogLevel.ERROR);
            LoadedFields = false;
            return null;
        }

        public ContactList GetTicketContacts(Guid id)
        {
            try
            {
                // Returns the contacts linked to the ticket. An unknown ID gives null without a
                // second log entry beyond GetServiceRecordByID's.
                CustomSubEntity subEntity = GetServiceRecordByID(id);
                if (subEntity != null)
                    return subEntity.GetContacts(null);
                return null;
            }
            catch (Exception e)
            {
                priledorLogger.Log("Error loading contact from service record: " + e.Message, LogLevel.ERROR);
            }
            return null;
        }

        public void SetTicketContacts(Guid id, ContactList cl)
        {
            // An unknown ID is skipped without any action beyond the log entry written by
            // GetServiceRecordByID.
            CustomSubEntity subEntity = GetServiceRecordByID(id);
            if (subEntity != null)
                subEntity.SetContacts(cl);
        }

        /// <summary>
        /// Same lookup as GetCFD, but against the Support table.
        /// </summary>
        CustomEntityFieldDescriptor priledor_GetCFDByName(string name)
        {
            try
            {
                foreach (CustomEntityFieldDescriptor props in SupportCustomTable.GetCustomEntityFieldDescriptors())
                {
                    if (props.DisplayName.ToLower() == name.ToLower())
                        return props;
                }
            }
            catch { }
            LoadedFields = false;
            priledorLogger.Log("Error finding support field with name: " + name, LogLevel.ERROR);
            return null;
        }

        /// <summary>
        /// A null field value is returned as an empty string, so callers test for empty rather than
        /// null.
        /// </summary>
        public string GetValue(Act.Framework.MutableEntities.MutableEntityFieldDescriptor mefd, Act.Framework.Entities.Entity e)
        {
            // A null mefd, such as a field InitCustomTables could not find, throws
            // NullReferenceException to the caller. Non-null values are turned into text with
            // ToString in the current culture.
            object value = mefd.GetValue(e);
            if (value == null)
                return "";
            return value.ToString();
        }

        /// <summary>
        /// Gathers support records linked to the contact and to the contact's company into one ID
        /// set, reloads them by ID, and fills one row per record. Every cell is text from GetValue.
        /// </summary>
        public DataTable FindContactSupportRecords(Contact contact, bool useToday = false)
        {
            DataTable dataTable = new DataTable();
            // The set removes duplicates, so a record linked to both the contact and the company
            // appears only once.
            HashSet<Guid> customEntityIds = new HashSet<Guid>();
            Act.Framework.Companies.CompanyList companyList = null;
            Act.Framework.Companies.Company company = null;
            // Column names are display labels. The first column, "Termination Date", is filled
            // with the record's Guid.
            dataTable.Columns.Add("Termination Date");
            dataTable.Columns.Add("Support Name");
            dataTable.Columns.Add("Support Type");
            dataTable.Columns.Add("Renewal Date");
            dataTable.Columns.Add("Ticket Status");
            dataTable.Columns.Add("Contract Hours");
            dataTable.Columns.Add("Remaining Hours");
            CustomEntityList<CustomSubEntity> customSubEntities = null;
            // With useToday, only records not marked Completed, with Remaining Hours above 0 and
            // not in one excluded status are kept. The contact query excludes "Canceled" and the
            // company query excludes "Closed".
            if (useToday)
                customSubEntities = SupportCustomTable.GetCustomSubEntities(contact, new SortCriteria[0],
                    new IFilterCriteria[] {
                        new ComparisonFilterCriteria(cefdSPCompleted,
                            ComparisonFilterCriteria.Operation.NotEqualTo, true),
                        new ComparisonFilterCriteria(cefdSPSupportStatus,
                            ComparisonFilterCriteria.Operation.NotEqualTo, "Canceled"),
                        new ComparisonFilterCriteria(cefdSPRemainingHours,
                            ComparisonFilterCriteria.Operation.GreaterThan, 0)
                    });
            else
                customSubEntities = SupportCustomTable.GetCustomSubEntities(contact, new SortCriteria[0], new IFilterCriteria[0]);
            if (customSubEntities != null)
            {
                foreach (CustomSubEntity customSubEntity in customSubEntities)
                    customEntityIds.Add(customSubEntity.ID);
            }

            // The company comes from the contact's CompanyID, as in CreateServiceRecord. An empty
            // list means no company, and only the contact's records are counted.
            companyList = framework.Companies.GetCompaniesByID(
                new Act.Shared.Collections.SortCriteria[0],
                new[] { contact.CompanyID });
            if (companyList != null && companyList.Count > 0)
            {
                company = companyList[0];
                if (useToday)
                    customSubEntities = SupportCustomTable.GetCustomSubEntities(company, new SortCriteria[0],
                        new IFilterCriteria[] {
                            new ComparisonFilterCriteria(cefdSPCompleted,
                                ComparisonFilterCriteria.Operation.NotEqualTo, true),
                            new ComparisonFilterCriteria(cefdSPSupportStatus,
                                ComparisonFilterCriteria.Operation.NotEqualTo, "Closed"),
                            new ComparisonFilterCriteria(cefdSPRemainingHours,
                                ComparisonFilterCriteria.Operation.GreaterThan, 0)
                        });
                else
                    customSubEntities = SupportCustomTable.GetCustomSubEntities(company, new SortCriteria[0], new IFilterCriteria[0]);
                if (customSubEntities != null)
                {
                    foreach (CustomSubEntity customSubEntity in customSubEntities)
                        customEntityIds.Add(customSubEntity.ID);
                }
            }

            // Reloading by ID gives one list for both sources. The filters applied above have
            // already decided which IDs are in the set.
            customSubEntities = SupportCustomTable.GetCustomEntitiesByID(new SortCriteria[0],
                customEntityIds.ToArray());
            if (customSubEntities != null)
            {
                foreach (CustomSubEntity customSubEntity in customSubEntities)
                {
                    DataRow dr = dataTable.NewRow();
                    // This column carries the support record's Guid as text, not a date.
                    dr["Termination Date"] = customSubEntity.ID.ToString();
                    dr["Support Name"] = GetValue(cefdSPSupportName, customSubEntity);
                    dr["Support Type"] = GetValue(cefdSPContractType, customSubEntity);
                    dr["Ticket Status"] = GetValue(cefdSPSupportStatus, customSubEntity);
                    dr["Contract Hours"] = GetValue(cefdSPContractHours, customSubEntity);
                    dr["Remaining Hours"] = GetValue(cefdSPRemainingHours, customSubEntity);
                    dr["Renewal Date"] = GetValue(cefdSPRenewalDate, customSubEntity);
                    dataTable.Rows.Add(dr);
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Sets or clears the ticket's support link and saves it at once. An unknown service ID
        /// throws on indexing and is logged. The contract totals are not recomputed here;
        /// UpdateServiceRecord does that on its next run for this ticket.
        /// </summary>
        public void AttachServiceToSupportRecord(Guid serviceId, Guid supportId)
        {
            try
            {
                //get records
                CustomSubEntity gsr = ServiceCustomTable.GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { serviceId })[0];

                // The empty Guid is stored as an empty string, which IsTicketLinkedToSupport reads
                // as unlinked.
                if (supportId != Guid.Empty)
                    SetValue(supportId.ToString(), cefdSRSupportID, gsr);
                else
                    SetValue("", cefdSRSupportID, gsr);
                gsr.Update();
            }
            catch (Exception e)
            {
                priledorLogger.Log("Error saving service record: " + e.Message, LogLevel.ERROR);
            }
        }

        /// <summary>
        /// Overwrites the ticket's editable fields from the arguments and saves it. When the ticket
        /// is linked to a support record, it then recomputes that record's Hours Used, Incident
        /// Count and Remaining Hours from every ticket linked to it.
        /// </summary>
        public void UpdateServiceRecord(Guid id,
            bool billable,
            bool billed,
            string memo,
            string description,
            decimal duration,
            string status,
            string ticketOwner,
            string invoiceNumber,
            string customerNotes,
            DateTime selectedDate,
            string location,
            string servicePreference,
            ContactList cl,
            string category,
            Activity activity)
        {
            try {
                // An unknown ID throws on indexing, so nothing is written and the catch logs the
                // failure.
                CustomSubEntity gsr = ServiceCustomTable.GetCustomEntitiesByID(new SortCriteria[0], 
                    new Guid[] { id})[0];
                SetValue(memo, cefdSRIncidentMemo, gsr);

                SetValue(customerNotes, cefdSRCustomerNotes, gsr);
                // duration.ToString() uses the current culture, and SetValue converts the text
                // back according to the field's type.
                SetValue(duration.ToString(), cefdSRIncidentDuration, gsr);
                SetValue(description, cefdSRIncidentDescription, gsr);
                SetValue(status, cefdSRStatus, gsr);
                SetValue(ticketOwner, cefdSRTicketOwner, gsr);
                // bool.ToString() gives "True" or "False". SetValue's YesNo case reads these as
                // true and false, and GetBillableStatus and GetBilledStatus parse them back.
                SetValue(billable.ToString(), cefdSRBillable, gsr);
                SetValue(billed.ToString(), cefdSRBilled, gsr);
                SetValue(invoiceNumber, cefdSRInvoiceNumber, gsr);
                SetValue(selectedDate.ToString(), cefdSRIncidentDate, gsr);
                // These two fields are found by display name on each call. A miss is logged,
                // clears LoadedFields, and makes SetValue log once more for the null descriptor.
                SetValue(location, GetCFD("srEndUserLocation"), gsr);
                SetValue(servicePreference, GetCFD("srContractServicePreference"), gsr);
                SetValue(category, cefdSRCategory, gsr);
                // Only a non-null activity replaces the follow-up link, so passing null keeps the
                // stored one.
                if (activity != null)
                    SetValue(activity.ActivityId.ToString(), cefdSRFollowupActivity, gsr);
                // The ticket's contacts are replaced with cl before the save.
                gsr.SetContacts(cl);
                // The service record is saved before the linked tickets are queried, so the new
                // duration of this ticket is part of the totals below.
                gsr.Update();

                // Recalculation runs only when the ticket holds a support link that is neither
                // empty nor the empty Guid.
                string sEntityId = GetValue(cefdSRSupportID, gsr);
                if (!string.IsNullOrEmpty(sEntityId))
                {
                    // Guid.Parse throws on text that is not a Guid. The ticket is already saved by
                    // then, so only the recalculation is lost and the catch logs it.
                    Guid priledorGuid = Guid.Parse(sEntityId);
                    if (priledorGuid != Guid.Empty)
                    {
                        // An unknown support ID throws on indexing, which also skips the
                        // recalculation.
                        CustomSubEntity support = SupportCustomTable.GetCustomEntitiesByID(new SortCriteria[0], new Guid[] { priledorGuid })[0];
                        // Loads every Service record linked to this support record, with no status
                        // filter, so closed tickets count toward the totals as well.
                        CustomEntityList<CustomSubEntity> le = ServiceCustomTable.GetCustomEntities(new SortCriteria[0], new IFilterCriteria[]
                        { new ComparisonFilterCriteria(cefdSRSupportID,
                        ComparisonFilterCriteria.Operation.EqualTo, priledorGuid) });
                        // Example: linked tickets with durations 30, 0 and 45 give an incident
                        // count of 2 and a total of 75. A duration of 0.1 or less is neither
                        // counted nor added.
                        decimal totalTime = 0;
                        int incidentCount = 0;
                        foreach (CustomSubEntity se in le)
                        {
                            // An empty duration is skipped before parsing, so tickets without a
                            // duration neither add time nor count as incidents.
                            string durationTime = GetValue(cefdSRIncidentDuration, se);
                            if(durationTime != null && durationTime != "")
                            {
                                // decimal.Parse uses the current culture. Text that fails to parse
                                // throws and ends the whole recalculation in the outer catch, with
                                // the support record unsaved.
                                decimal durationMinutes = decimal.Parse(durationTime);
                                if (durationMinutes > 0.1m)
                                {
                                    incidentCount++;
                                    totalTime += durationMinutes;
                                }
                            }
                        }
                        // Hours Used is set on the in-memory support record before it is read
                        // back, so the remaining figure uses the new total. Example: contract
                        // hours 100 and used 75 give 25 remaining.
                        SetValue(totalTime.ToString(), cefdSPHoursUsed, support);
                        SetValue(incidentCount.ToString(), cefdSPIncidentCount, support);
                        string contractHours = GetValue(cefdSPContractHours, support);
                        // Hours Used is looked up again by display name through the manager. It
                        // reads the value set two lines above.
                        string hoursUsed = GetValue(SupportCustomTable.GetCustomEntityFieldDescriptor("Hours Used", FieldNameType.Display), support);
                        // An empty contract or used value counts as zero, so a contract with no
                        // hours entered ends at zero or below and raises the warning.
                        if (string.IsNullOrEmpty(contractHours))
                            contractHours = "0";
                        if (string.IsNullOrEmpty(hoursUsed))
                            hoursUsed = "0";
                        decimal hrs = decimal.Parse(contractHours);
                        decimal used = decimal.Parse(hoursUsed);
                        decimal remaining = (hrs - used);
                        SetValue(remaining.ToString(), cefdSPRemainingHours, support);
                        // The warning box is modal and appears before the support record is saved.
                        // The save waits until the user closes it.
                        if (remaining <= 0)
                            MessageBox.Show("Remaining Hours: " + remaining.ToString("0.00") + ".", "",
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Warning);

                        // Any failure up to here is logged and swallowed. The service record may
                        // already be saved while the support totals are not.
                        support.Update();
                    }
                }
            }
            catch(Exception e)
            {
                priledorLogger.Log("Error updating service record: " + e.Message, LogLevel.ERROR);
            }
        }
        
        /// <summary>
        /// Splits the owner field on ';', so several owners can share one ticket. An empty field
        /// gives an array holding one empty string, and an unknown ID gives null.
        /// </summary>
        public string[] GetTicketUsers(Guid id)
        {
            string[] ret = null;
            try
            {
                CustomSubEntity gsr = GetServiceRecordByID(id);
                if (gsr != null)
                    ret = GetValue(cefdSRTicketOwner, gsr).Split(';');
            }
            catch(Exception e)
            {
                priledorLogger.Log("Error loading contact from service record: " + e.Message, LogLevel.ERROR);
                return null;
            }
            return ret;
        }

        /// <summary>
        /// Saves at once. An unknown ID throws on indexing and is logged, and nothing is written.
        /// </summary>
        public void SaveTimeLogID(Guid id, int timeLogID)
        {
            try
            {
                CustomSubEntity gsr = ServiceCustomTable.GetCustomEntitiesByID(new SortCriteria[0],
                    new Guid[] { id })[0];
                //The timeLogID is stored in the ServiceID field
                SetValue(timeLogID.ToString(), cefdSRServiceID, gsr);
                gsr.Update();
            }
            catch (Exception e)
            {
                priledorLogger.Log("Error updating service record (SaveTimeLogID): " + e.Message, LogLevel.ERROR);
            }
        }

        //Get all tickets (open incident entities) for a given user
        public CustomEntityList<CustomSubEntity> GetTicketsForUser(string userName)
        {
            try
            {
                // Owner must equal userName exactly, so a ticket with several ';'-separated owners
                // is not found by one of them. No status criterion is added, so closed tickets are
                // returned as well.
                return ServiceCustomTable.GetCustomEntities(new SortCriteria[0], new IFilterCriteria[]
                { new ComparisonFilterCriteria(cefdSRTicketNumber,
                ComparisonFilterCriteria.Operation.CompareWith, "<> ''"),
                new ComparisonFilterCriteria(cefdSRTicketNumber,
                ComparisonFilterCriteria.Operation.NotEqualTo, ""),
                new ComparisonFilterCriteria(cefdSRTicketOwner,
                ComparisonFilterCriteria.Operation.EqualTo, userName)
                });
            }
            catch (Exception ex)
            {
                priledorLogger.Log("Error getting tickets for user: " + userName + " - error: " + ex.Message, LogLevel.ERROR);
            }
            return null;
        }

        /// <summary>
        /// Builds the same kinds of filters as GetAllServiceRecords, limited to records linked to
        /// contact c. A null string argument throws at its ToLower call, and the catch returns
        /// null.
        /// </summary>
        public CustomEntityList<CustomSubEntity> GetContactServiceRecords(Contact c, string salesRepName,
            bool grabClosed, bool grabAllOpen,
            bool sortByNumber, string billed, string billable,
            bool useDateFilter, DateTime filterTimeStart, DateTime filterTimeEnd, bool sortTicketsByStatus, List<string> selectedStatuses, string categoryDesc)
        {
            try
            {
                List<IFilterCriteria> filters = new List<IFilterCriteria>();
                // The two ticket-number criteria together keep only records that have a ticket
                // number.
                filters.Add(new ComparisonFilterCriteria(cefdSRTicketNumber,
                ComparisonFilterCriteria.Operation.CompareWith, "<> ''"));
                filters.Add(new ComparisonFilterCriteria(cefdSRTicketNumber,
                ComparisonFilterCriteria.Operation.NotEqualTo, ""));
                // "all", in any case, turns off the billed, billable, owner and category filters.
                if (billed.ToLower() != "all")
                    filters.Add(new ComparisonFilterCriteria(cefdSRBilled,
                ComparisonFilterCriteria.Operation.EqualTo, billed.ToString()));
                // billed and billable are compared as text, for example "True" or "False" as
                // UpdateServiceRecord stores them.
                if (billable.ToLower() != "all")
                    filters.Add(new ComparisonFilterCriteria(cefdSRBillable,
                ComparisonFilterCriteria.Operation.EqualTo, billable.ToString()));
                // Start and end are passed unchanged to DateFilterCriteria on the incident date.
                if (useDateFilter)
                    filters.Add(new DateFilterCriteria(cefdSRIncidentDate, filterTimeStart, filterTimeEnd));
                // The owner is matched with a wildcard on both sides so that an owner listed among
                // several ';'-separated names is still found.
                if (salesRepName.ToLower() != "all")
                    filters.Add(new ComparisonFilterCriteria(cefdSRTicketOwner,
                ComparisonFilterCriteria.Operation.Like, "'%" + salesRepName + "%'"));
                // Here Ticket Category is looked up through the manager's
                // GetCustomEntityFieldDescriptor rather than GetCFD, so this lookup does not clear
                // LoadedFields.
                if (categoryDesc.ToLower() != "all")
                    filters.Add(new ComparisonFilterCriteria(ServiceCustomTable.GetCustomEntityFieldDescriptor("Ticket Category", FieldNameType.Display),
                ComparisonFilterCriteria.Operation.EqualTo, categoryDesc));
                // Only one status filter applies. grabAllOpen takes precedence over sortByNumber,
                // which takes precedence over sortTicketsByStatus. The selected statuses are
                // joined with OR.
                if (grabAllOpen)
                {
                    // "Open" here means any status other than "Closed".
                    filters.Add(new ComparisonFilterCriteria(cefdSRStatus, ComparisonFilterCriteria.Operation.NotEqualTo,
                        "Closed"));
                }
                else if (sortByNumber)
                {
                    // sortByNumber selects only tickets whose status is "Closed".
                    filters.Add(new ComparisonFilterCriteria(cefdSRStatus, ComparisonFilterCriteria.Operation.EqualTo,
                        "Closed"));
                }
                else if (sortTicketsByStatus)
                {
                    // Each selected status adds one EqualTo member to the Or clause. An empty list
                    // gives a clause with no members, and a null list throws and returns null.
                    List<IFilterCriteria> subFilters = new List<IFilterCriteria>();
                    foreach(string statusOption in selectedStatuses)
                    {
                        subFilters.Add(new ComparisonFilterCriteria(cefdSRStatus, ComparisonFilterCriteria.Operation.EqualTo,
                        statusOption));
                    }
                    filters.Add(new FilterClause(subFilters.ToArray(), FilterClause.LogicalConnector.Or));
                }
                // The search covers only records linked to contact c and is sorted by ticket
                // number, ascending.
                return ServiceCustomTable.GetCustomSubEntities(c, new SortCriteria[] {
                    new SortCriteria(
                        cefdSRTicketNumber,
                        System.ComponentModel.ListSortDirection.Ascending)
                }, filters.ToArray());
            }
            catch (Exception ex)
            {
                priledorLogger.Log("Error getting tickets for user - error: " + ex.Message, LogLevel.ERROR);
            }
            return null;
        }

        /// <summary>
        /// Same filters as GetContactServiceRecords, applied to the whole Service table. A null
        /// string argument throws at ToLower, and the catch returns null.
        /// </summary>
        public CustomEntityList<CustomSubEntity> GetAllServiceRecords(string salesRepName,
            bool grabClosed, bool grabAllOpen,
            bool sortByNumber, string billed, string billable,
            bool useDateFilter, DateTime filterTimeStart, DateTime filterTimeEnd, bool sortTicketsByStatus, List<string> selectedStatuses, string categoryDesc)
        {
            try
            {
                List<IFilterCriteria> filters = new List<IFilterCriteria>();
                filters.Add(new ComparisonFilterCriteria(cefdSRTicketNumber,
                ComparisonFilterCriteria.Operation.CompareWith, "<> ''"));
                filters.Add(new ComparisonFilterCriteria(cefdSRTicketNumber,
                ComparisonFilterCriteria.Operation.NotEqualTo, ""));
                // The owner is matched with a wildcard on both sides so that an owner listed among
                // several ';'-separated names is still found.
                if (salesRepName.ToLower() != "all")
                    filters.Add(new ComparisonFilterCriteria(cefdSRTicketOwner,
                ComparisonFilterCriteria.Operation.Like, "'%" + salesRepName + "%'"));
                if (billed.ToLower() != "all")
                    filters.Add(new ComparisonFilterCriteria(cefdSRBilled,
                ComparisonFilterCriteria.Operation.EqualTo, billed.ToString()));
                if (billable.ToLower() != "all")
                    filters.Add(new ComparisonFilterCriteria(cefdSRBillable,
                ComparisonFilterCriteria.Operation.EqualTo, billable.ToString()));
                if (useDateFilter)
                    filters.Add(new DateFilterCriteria(cefdSRIncidentDate, filterTimeStart, filterTimeEnd));
                // Here Ticket Category comes from GetCFD, so a miss logs and clears LoadedFields.
                if (categoryDesc.ToLower() != "all")
                    filters.Add(new ComparisonFilterCriteria(GetCFD("Ticket Category"),
                    ComparisonFilterCriteria.Operation.EqualTo, categoryDesc));
                // Only one status filter applies. grabAllOpen takes precedence over sortByNumber,
                // which takes precedence over sortTicketsByStatus.
                if (grabAllOpen)
                {
                    filters.Add(new ComparisonFilterCriteria(cefdSRStatus, ComparisonFilterCriteria.Operation.NotEqualTo,
                        "Closed"));
                }
                else if (sortByNumber)
                {
                    filters.Add(new ComparisonFilterCriteria(cefdSRStatus, ComparisonFilterCriteria.Operation.EqualTo,
                        "Closed"));
                }
                else if (sortTicketsByStatus)
                {
                    List<IFilterCriteria> subFilters = new List<IFilterCriteria>();
                    foreach (string statusOption in selectedStatuses)
                    {
                        subFilters.Add(new ComparisonFilterCriteria(cefdSRStatus, ComparisonFilterCriteria.Operation.EqualTo,
                        statusOption));
                    }
                    filters.Add(new FilterClause(subFilters.ToArray(), FilterClause.LogicalConnector.Or));
                }
                // GetCustomEntities has no contact restriction, so every Service record that
                // passes the filters is returned, sorted by ticket number ascending.
                return ServiceCustomTable.GetCustomEntities(new SortCriteria[] {
                    new SortCriteria(
                        cefdSRTicketNumber,
                        System.ComponentModel.ListSortDirection.Ascending)
                }, filters.ToArray());
            }
            catch (Exception ex)
            {
                priledorLogger.Log("Error getting tickets for user - error: " + ex.Message, LogLevel.ERROR);
            }
            return null;
        }

        /// <summary>
        /// Returns null and logs when the ID matches no record, because indexing the empty list
        /// throws.
        /// </summary>
        public CustomSubEntity GetServiceRecordByID(Guid id)
        {
            try
            {
                // Read methods keyed by ticket ID call this. The writers repeat the same lookup
                // inline, where a miss lands in their own catch.
                return ServiceCustomTable.GetCustomEntitiesByID(new SortCriteria[0],
                    new Guid[] { id })[0];
            }
            catch(Exception ex)
            {
                priledorLogger.Log("Error Loading Service Record - error: " + ex.Message, LogLevel.ERROR);
            }
            return null;
        }

        /// <summary>
        /// An ID with no record passes null to DeleteCustomEntity. Whatever that throws is logged,
        /// not rethrown.
        /// </summary>
        public void DeleteServiceRecord(Guid id)
        {
            try {
                ServiceCustomTable.DeleteCustomEntity(GetServiceRecordByID(id));
            }
            catch (Exception e)
            {
                priledorLogger.Log("Error deleting service record: " + e.Message, LogLevel.ERROR);
            }
        }

        public Contact GetContactByContactID(Guid id)
        {
            try
            {
                // An unknown ID leaves an empty list, and indexing it throws. The empty catch then
                // returns null without a log entry.
                return framework.Contacts.GetContactsByID(new SortCriteria[] { }, new Guid[] { id })[0];
            }
            catch { }
            return null;
        }

        public void WriteTicketNumber(Guid id, string ticketNumber)
        {
            try
            {
                // An unknown ID throws on indexing. The failure is logged and nothing is written.
                CustomSubEntity gsr = ServiceCustomTable.GetCustomEntitiesByID(new SortCriteria[0],
                    new Guid[] { id })[0];
                SetValue(ticketNumber, cefdSRTicketNumber, gsr);
                gsr.Update();
            }
            catch (Exception e)
            {
                priledorLogger.Log("Error updating service record (SaveTimeLogID): " + e.Message, LogLevel.ERROR);
            }
        }

        public string GetTicketNotes(Guid id)
        {
            // Reads the Incident Memo field, which UpdateServiceRecord fills from memo and
            // CreateServiceRecord from the queue item's notes.
            return GetValue(cefdSRIncidentMemo, GetServiceRecordByID(id));
        }

        /// <summary>
        /// Returns "N/A" when no record or no contact is found, and "ERROR" when loading throws.
        /// Only the first linked contact is used.
        /// </summary>
        public string GetTicketContactName(Guid id)
        {            
            try
            {
                CustomSubEntity subEntity = GetServiceRecordByID(id);
                ContactList cl = null;
                if (subEntity != null)
                    cl = subEntity.GetContacts(null);
                if (cl == null)
                    return "N/A";
                if(cl.Count == 0)
                    return "N/A";
                // The contact's ToString gives its display text, the same form GetCurrentUserName
                // uses for the current user.
                return cl[0].ToString();
            }
            catch (Exception e)
            {
                priledorLogger.Log("Error loading contact name from service record: " + e.Message, LogLevel.ERROR);
            }
            return "ERROR";
        }

        /// <summary>
        /// Same lookup as GetTicketContactName, but returns the first contact itself, and null in
        /// every failure case.
        /// </summary>
        public Contact GetTicketContact(Guid id)
        {
            try
            {
                CustomSubEntity subEntity = GetServiceRecordByID(id);
                ContactList cl = null;
                if (subEntity != null)                    
                    cl = subEntity.GetContacts(null);
                if (cl == null)
                    return null;
                if (cl.Count == 0)
                    return null;
                return cl[0];
            }
            catch (Exception e)
            {
                priledorLogger.Log("Error loading contact from service record: " + e.Message, LogLevel.ERROR);
            }
            return null;
        }

        /// <summary>
        /// An empty field reads as false. Any other value must parse as a boolean, as written by
        /// UpdateServiceRecord.
        /// </summary>
        public bool GetBillableStatus(Guid id)
        {
            string billableString = GetValue(cefdSRBillable, GetServiceRecordByID(id));
            if (string.IsNullOrEmpty(billableString))
                return false;
            // bool.Parse accepts "True" or "False" in any case, with surrounding spaces, and
            // throws to the caller on other text such as "Yes".
            return bool.Parse(billableString);
        }

        /// <summary>
        /// Same rules as GetBillableStatus, applied to the Billed field.
        /// </summary>
        public bool GetBilledStatus(Guid id)
        {
            string billedString = GetValue(cefdSRBilled, GetServiceRecordByID(id));
            if (string.IsNullOrEmpty(billedString))
                return false;
            return bool.Parse(billedString);
        }

        public CustomEntityList<CustomSubEntity> GetTicketsForUser(string userName, TicketStatus status)
        {
            try
            {
                ComparisonFilterCriteria fc = null;
                // For example, userName "ALL" builds owner NotEqualTo "all". Any other name builds
                // owner EqualTo that exact text.
                if (userName.ToLower() == "all")
                    fc = new ComparisonFilterCriteria(cefdSRTicketOwner,
                ComparisonFilterCriteria.Operation.NotEqualTo, "all"); //all will not happen due to empty fields
                else
                    fc = new ComparisonFilterCriteria(cefdSRTicketOwner,
                     ComparisonFilterCriteria.Operation.EqualTo, userName);                
                // Each branch sorts newest first by incident date. A status value not handled here
                // returns null.
                if (status == TicketStatus.All)
                {
                    return ServiceCustomTable.GetCustomEntities(new SortCriteria[] { new SortCriteria(cefdSRIncidentDate,
                        System.ComponentModel.ListSortDirection.Descending) }, new IFilterCriteria[]
                        { new ComparisonFilterCriteria(cefdSRTicketNumber,
                        ComparisonFilterCriteria.Operation.CompareWith, "<> ''"),
                        new ComparisonFilterCriteria(cefdSRTicketNumber,
                        ComparisonFilterCriteria.Operation.NotEqualTo, ""),
                        fc
                        });
                }
                else if(status == TicketStatus.Closed)
                {
                    return ServiceCustomTable.GetCustomEntities(new SortCriteria[] { new SortCriteria(cefdSRIncidentDate,
                        System.ComponentModel.ListSortDirection.Descending) }, new IFilterCriteria[]
                        { new ComparisonFilterCriteria(cefdSRTicketNumber,
                        ComparisonFilterCriteria.Operation.CompareWith, "<> ''"),
                        new ComparisonFilterCriteria(cefdSRTicketNumber,
                        ComparisonFilterCriteria.Operation.NotEqualTo, ""),
                        new ComparisonFilterCriteria(cefdSRStatus,
                        ComparisonFilterCriteria.Operation.EqualTo, "Closed"),
                        fc
                        });
                }
                else if(status == TicketStatus.Open)
                {
                    // "Open" means any status except "Closed", the same test grabAllOpen uses in
                    // the list methods.
                    return ServiceCustomTable.GetCustomEntities(new SortCriteria[] { new SortCriteria(cefdSRIncidentDate,
                        System.ComponentModel.ListSortDirection.Descending) }, new IFilterCriteria[]
                        { new ComparisonFilterCriteria(cefdSRTicketNumber,
                        ComparisonFilterCriteria.Operation.CompareWith, "<> ''"),
                        new ComparisonFilterCriteria(cefdSRTicketNumber,
                        ComparisonFilterCriteria.Operation.NotEqualTo, ""),
                        new ComparisonFilterCriteria(cefdSRStatus,
                        ComparisonFilterCriteria.Operation.NotEqualTo, "Closed"),
                        fc
                        });
                }
            }
            catch (Exception ex)
            {
                priledorLogger.Log("Error getting tickets for user: " + userName + " - error: " + ex.Message, LogLevel.ERROR);
            }
            return null;
        }

        //Get renewal records, modification of #Get contacts
        public List<CustomSubEntity> GetRenewalRecords(int renewalDays, string renewalField, List<CustomFilterCriteria> criteria, string templateName)
        {
            // Resolves the named table on every call. An unknown name is not caught here and
            // reaches the caller.
            CustomEntityDescriptor customEntityDescriptor = framework.CustomEntities.GetEntityDescriptor(templateName);
            CustomSubEntityManager<CustomSubEntity> CE = framework.CustomEntities.GetSubEntityManager<CustomSubEntity>(customEntityDescriptor);
            List<CustomSubEntity> retRecords = new List<CustomSubEntity>();
            // Same day-of-month text that GetContacts logs. The month and year are not shown.
            priledorLogger.Log("Finding renewal records using filter: " + (DateTime.Now.Date + TimeSpan.FromDays(renewalDays)).ToString("dd'd'hh'h'mm'm'"));
            // createCriteriaList resolves the criteria field names through GetCFD, against the
            // Service table, while the query below runs on templateName's table.
            List<IFilterCriteria> crits = createCriteriaList(criteria, CRecordType.CustomField);
            // The renewal date filter is added after the caller's criteria and matches one day
            // only: today plus renewalDays.
            crits.Add(new DateFilterCriteria(GetCEFDForTemplate(renewalField, templateName), (DateTime.Now + TimeSpan.FromDays(renewalDays)).Date, (DateTime.Now + TimeSpan.FromDays(renewalDays)).Date));
            try
            {
                // Results are copied into a plain List<CustomSubEntity>, so the caller receives a
                // list it can change without touching the framework's collection.
                var list = CE.GetCustomEntities(new SortCriteria[] { }, crits.ToArray());
                if (list != null && list.Count > 0)
                {
                    priledorLogger.Log("Found " + list.Count.ToString() + " renewal records.");
                    foreach (CustomSubEntity x in list)
                    {
                        retRecords.Add(x);
                    }
                    return retRecords;
                }
                priledorLogger.Log("Found no matching contacts.");
            }
            catch(Exception e)
            {
                priledorLogger.Log("GetRenewalRecord Error: " + e.Message, LogLevel.ERROR);
            }
            // Returns an empty list, never null, when nothing matches or the query fails.
            return retRecords;
        }
    }
}
