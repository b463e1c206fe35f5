/*
 * Wraps an ACT! framework session for an Outlook add-in. The constructor resolves the name, title
 * and email field descriptors once, and the lookup methods build Criteria arrays from them to find
 * contacts by name, title or email. SendCommandToAct serializes a command and writes it over a
 * local TCP connection whose port is read from a settings file in the user's roaming AppData
 * folder. It then brings the current user's own ACTW window to the front.
 */
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using GALVONIX.DataStruct;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Management;
using Keystroke.Utilities.Outlook;
using LogLevel = Keystroke.Utilities.LogLevel;

namespace AlteNia.OutlookAddin.Classes
{
    public class ActClient : IDisposable
    {
        private bool disposed = false;
        private ActFramework act;
        Logger logger;
        ContactFieldDescriptor titleField;
        ContactFieldDescriptor nameField;
        ContactFieldDescriptor emailField;

        /// <summary>
        /// Each descriptor is resolved once here. A display name that matches no writable field is
        /// logged and leaves that descriptor null, and the lookups below pass it on unchanged.
        /// </summary>
        public ActClient(ActFramework act)
        {
            logger = Logger.GetInstance;
            this.act = act;
            nameField = getFieldDescriptor(Outlook_Add_in.Strings.LOOKUP_NAME_FIELD_NAME);
            titleField = getFieldDescriptor(Outlook_Add_in.Strings.LOOKUP_TITLE_FIELD_NAME);
            emailField = this.getFieldDescriptor("Email");
        }

        public void SendCommandToAct(ActDataObject ado)
        {
            Process[] processesByName = null;
            string data = "";
            // Args[0] must parse as a Guid, or the Guid constructor throws before any connection
            // is made. For any command other than the two handled here, data stays empty and an
            // empty payload is still sent.
            if (ado.Command == GALVONIX.DataStruct.CommandType.CreateTicket)
            {
                // Build a CreateTicket command to activate the ACT! ticket form
                data = DataProcessor.SerializeData(DataProcessor.CreateCreateTicketObject(new Guid(ado.Args[0])));
            }
            if (ado.Command == GALVONIX.DataStruct.CommandType.GoToContact)
            {
                // Build a GoToContact command to show the contact in ACT!
                data = DataProcessor.SerializeData(DataProcessor.CreateGoToContactObject(new Guid(ado.Args[0])));
            }

            using TcpClient client = new TcpClient("localhost", GetServerPort());

            Stream stream = client.GetStream();

            // Encoding.ASCII replaces any non-ASCII character in the serialized text with '?'.
            byte[] buffer = Encoding.ASCII.GetBytes(data);
            stream.Write(buffer, 0, buffer.Length);

            client.Close(); // shut down connection

            //Look for Act! instance(s) and bring them to front
            processesByName = Process.GetProcessesByName("ACTW");
            // Processes are filtered by owner, so on a machine with several signed-in users only
            // this user's ACT! instance is raised. The break stops at the first match.
            if (processesByName?.Count() > 0)
            {
                for (int i = 0; i < processesByName.Length; i++)
                {
                    Process p = processesByName[i];

                    string wmiProcessOwner = GetProcessOwner(p.Id);
                    string userProcessOwner = $"{Environment.UserDomainName}\\{Environment.UserName}";
                    if (wmiProcessOwner.ToLower() == userProcessOwner.ToLower())  // This Act! instance is for the user
                    {
                        IntPtr pHandle = p.MainWindowHandle;
                        ShowWindow(pHandle, 1);
                        ShowWindow(pHandle, 3); //SW_MAXIMIZE   
                        SetForegroundWindow(pHandle);
                        break;
                    }
                }

            }
        }

        public string GetProcessOwner(int processId)
        {
            using ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Process WHERE ProcessID = " + processId);
            using ManagementObjectCollection processes = searcher.Get();
            foreach (ManagementObject obj in processes)
            {
                string[] argList = new string[] { string.Empty, string.Empty };
                // GetOwner fills argList[0] with the user name and argList[1] with the domain. A
                // nonzero return value means failure, so that object is skipped.
                if (Convert.ToInt32(obj.InvokeMethod("GetOwner", argList)) != 0)
                {
                    continue;
                }
                return argList[1] + "\\" + argList[0];
            }
            return "";
        }

        public int GetServerPort()
        {
            // The file must hold only the port number as text. For example, "52100" gives 52100,
            // while a missing file or non-numeric text makes this method throw.
            string res = File.ReadAllText($"{Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)}\\GALVONIX.ACTSupport.addInSettings.txt");
            return int.Parse(res);
        }

        /// <summary>
        /// Collects a criteria column for every field of Email type, not only emailField, so a
        /// single address can be matched against all email fields.
        /// </summary>
        System.Collections.Generic.List<CriteriaColumn> getEmailFieldsAsCriteriaColumns ()
        {
            ContactFieldDescriptor[] fields = act.Contacts.GetContactFieldDescriptors();
            List<CriteriaColumn> retList = new List<CriteriaColumn>();
            foreach (ContactFieldDescriptor field in fields)
            {
                if (field.ACTFieldType == Act.Framework.Database.FieldDataType.Email)
                {
                    retList.Add(act.Lookups.GetCriteriaColumn(field));
                }
            }
            return retList;
        }

        private ContactFieldDescriptor getFieldDescriptor(string fieldName)
        {
            ContactFieldDescriptor[] fields = act.Contacts.GetContactFieldDescriptors();

            foreach (ContactFieldDescriptor field in fields)
            {
                // Matching ignores case and skips read-only fields. The first writable match wins.
                if (field.DisplayName.ToLower() == fieldName.ToLower() && !field.IsReadOnly)
                {
                    return field;
                }
            }

            logger.Log(Outlook_Add_in.Strings.CLIENT_GETFIELD_ERROR + fieldName, LogLevel.ERROR);
            return null;
        }

        private ContactList ContactListLookup(string namePhrase)
        {
            CriteriaColumn nameCritColumn = this.act.Lookups.GetCriteriaColumn(nameField);
            CriteriaColumn emailCritColumn = this.act.Lookups.GetCriteriaColumn(emailField);
            CriteriaColumn titleCritColumn = this.act.Lookups.GetCriteriaColumn(titleField);

            // All three criteria test BeginsWith on the same phrase, so "Sm" finds contacts whose
            // name, email or title starts with "Sm". The last entry uses NotSet to end the Or
            // chain.
            Criteria[] criteria = new List<Criteria>
            {
                new Criteria(LogicalOperator.Or, 0, 0, nameCritColumn,  OperatorEnum.BeginsWith, namePhrase ),
                new Criteria(LogicalOperator.Or, 0, 0, emailCritColumn,  OperatorEnum.BeginsWith, namePhrase ),
                new Criteria(LogicalOperator.NotSet, 0, 0, titleCritColumn,  OperatorEnum.BeginsWith, namePhrase )

            }.ToArray();

            return this.act.Lookups.LookupContactsReplace(criteria, true, true).GetContacts(null);
        }

        public ContactList LookupContactsByEmail(List<string> emails)
        {
            CriteriaColumn emailCritColumn = act.Lookups.GetCriteriaColumn(emailField);
            List<Criteria> criteriaList = new List<Criteria>();
            foreach (string email in emails)
            {
                criteriaList.Add(new Criteria(LogicalOperator.Or, 0, 0, emailCritColumn, OperatorEnum.EqualTo, email));
            }
            // Ends the Or chain on the last criterion. With an empty emails list, the index is -1
            // and this line throws, so callers must pass at least one address.
            criteriaList[criteriaList.Count - 1].LogicalOperator = LogicalOperator.NotSet;
            Criteria[] criteria = criteriaList.ToArray();
            return act.Lookups.LookupContactsReplace(criteria, true, true).GetContacts(null);
        }

        public Contact LookupContactByEmail(string email)
        {
            try
            {
                List<Criteria> criteriaList = new List<Criteria>();
                foreach (CriteriaColumn column in getEmailFieldsAsCriteriaColumns())
                {
                    criteriaList.Add(new Criteria(LogicalOperator.Or, 0, 0, column, OperatorEnum.EqualTo, email));
                }
                // If no email fields exist, this index is -1 and throws. The catch below turns
                // that into a null result.
                criteriaList[criteriaList.Count - 1].LogicalOperator = LogicalOperator.NotSet;
                Criteria[] criteria = criteriaList.ToArray();
                // Only the first matching contact is returned. When nothing matches, indexing
                // throws and the method returns null.
                return act.Lookups.LookupContactsReplace(criteria, true, true).GetContacts(null)[0];
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Only sets the disposed flag, so later calls do nothing. The disposing argument is not
        /// read.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll")]
        public static extern int FindWindow(string className, string windowName);
    }
}
