/*
 * Builds mail-merge data tables from contact and custom-entity fields and merges them into a Word
 * template, writing the result as a .doc or .mht file in the temp folder. Each public method
 * except GetTemplatesFolder first checks license activation and returns null when it is not
 * active. Column names take the form "ENTITY:DisplayName", and CreateMergeTable later splits those
 * names on ':' to decide which record supplies each value, so naming and filling must stay in
 * step. The merge methods take such a table as their data source and return the output path.
 */
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using GALVONIX.Lic;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using Keystroke.Utilities.PRILEDOR;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Act.Framework.SupplementalFiles;

namespace GALVONIX
{
    public class MailMergeHelper
    {
        private ActFramework m_Framework;
        private Logger m_Logger;
        /// <summary>
        /// Keeps the framework for building CustomTableManager instances and caches the shared
        /// Logger instance.
        /// </summary>
        public MailMergeHelper(ActFramework framework)
        {
            m_Framework = framework;
            m_Logger = Logger.GetInstance;
        }

        /// <summary>
        /// Returns the workgroup Templates path with a trailing backslash, so callers can append a
        /// file name directly; for example "C:\Templates" becomes "C:\Templates\".
        /// </summary>
        public string GetTemplatesFolder()
        {
            string supplementalFilesPath = m_Framework.SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.Templates, true);
            // An empty path would make Substring throw ArgumentOutOfRangeException, because the
            // start index becomes -1.
            if ( !supplementalFilesPath.Substring(supplementalFilesPath.Length - 1, 1).Equals("\\") )
            {
                supplementalFilesPath = supplementalFilesPath + "\\";
            }
            return supplementalFilesPath;
        }

        /// <summary>
        /// Merges the rows of dt into the .doc template and returns the output path. Returns null
        /// when the license is not activated.
        /// </summary>
        public string PerformMailMergeToWord(string strTemplateFile, DataTable dt)
        {
            string strOutputFile = null;
            if ( QLicenseManager.GetInstance.IsLicenseActivated() )
            {
                // The output name is fixed, so every call overwrites the previous result; callers
                // must finish with the file before merging again.
                strOutputFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "MailMergeDoc.doc");
                // Deleting any existing file first means the returned path never points at output
                // left over from an earlier merge.
                if ( File.Exists(strOutputFile) )
                {
                    File.Delete(strOutputFile);
                }

                RichEditControl richEditControl = new RichEditControl();

                richEditControl.Options.MailMerge.DataSource = dt;
                richEditControl.LoadDocumentTemplate(strTemplateFile, DevExpress.XtraRichEdit.DocumentFormat.Doc);
                Document document = richEditControl.Document;
                MailMergeOptions options = document.CreateMailMergeOptions();
                // Writes the merged document for the rows of the data source to strOutputFile in
                // Doc format.
                document.MailMerge(strOutputFile, DocumentFormat.Doc);
                richEditControl.Dispose();
                return strOutputFile;
            }
            return null;
        }

        /// <summary>
        /// Same flow as PerformMailMergeToWord, but uses the non-visual RichEditDocumentServer and
        /// writes MHT output to its own fixed temp file name.
        /// </summary>
        public string PerformMailMergeToMHT(string strTemplateFile, DataTable dt)
        {
            string strOutputFile = null;
            if ( QLicenseManager.GetInstance.IsLicenseActivated() )
            {
                strOutputFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mergedDocument.mht");
                if ( File.Exists(strOutputFile) )
                {
                    File.Delete(strOutputFile);
                }
                RichEditDocumentServer server = new RichEditDocumentServer();
                server.LoadDocumentTemplate(strTemplateFile, DevExpress.XtraRichEdit.DocumentFormat.Doc);
                // The data-source assignment is bracketed by BeginUpdate/EndUpdate on the loaded
                // template before the merge runs.
                server.BeginUpdate();
                server.Options.MailMerge.DataSource = dt;
                server.EndUpdate();
                server.MailMerge(strOutputFile, DocumentFormat.Mht);
                server.Dispose();
                return strOutputFile;
            }
            return null;
        }

        /// <summary>
        /// Returns a one-row table holding the contact's fields, the warrant's fields and the
        /// fields of any linked entities. Returns null when unlicensed. Otherwise a table is always
        /// returned, possibly incomplete if an exception is caught. Each key of
        /// templateCustomEntitiesToLink is an entity name, and its value names the warrant field
        /// that holds that entity's GUID.
        /// </summary>
        public DataTable CreateMergeTable(Contact contact, CustomSubEntity warrant, Dictionary<string, string> templateCustomEntitiesToLink)
        {
            if ( QLicenseManager.GetInstance.IsLicenseActivated() == false )
            {
                return null;
            }
            m_Logger.Log("MailMergeHelper.CreateMergeTable");
            DataTable table = new DataTable();
            try
            {
                CustomTableManager mgr = new CustomTableManager(m_Framework);

                List<MutableEntityFieldDescriptor> cfds = mgr.GetContactFieldDescriptors();
                List<MutableEntityFieldDescriptor> warrantCfds = null;
                Dictionary<CustomSubEntity, List<MutableEntityFieldDescriptor>> templateCfds = null;
                // templateCfds exists only when a warrant is given, and the warrant is its first
                // entry. With no warrant, only CONTACT columns are built.
                if ( warrant != null )
                {
                    warrantCfds = mgr.GetCustomFieldDescriptors(warrant.EntityName);
                    templateCfds = new Dictionary<CustomSubEntity, List<MutableEntityFieldDescriptor>>();
                    templateCfds.Add(warrant, warrantCfds);
                }
                if ( warrant != null && templateCustomEntitiesToLink != null )
                {
                    foreach ( KeyValuePair<string, string> kvp in templateCustomEntitiesToLink )
                    {
                        string customEntityName = kvp.Key.ToUpper();
                        string fieldNameForID = kvp.Value;
                        List<MutableEntityFieldDescriptor> mefds = new List<MutableEntityFieldDescriptor>();
                        m_Logger.Log("looking for field descriptors for " + customEntityName);
                        mefds = mgr.GetCustomFieldDescriptors(customEntityName);
                        // The ID field is read from the warrant record, so linking custom entities
                        // requires a warrant.
                        MutableEntityFieldDescriptor idFieldDescriptor = mgr.GetCEFDForTemplate(fieldNameForID, warrant.EntityName);
                        // An empty ID value skips the linked entity, and no columns are added for
                        // it.
                        string idStrValue = mgr.GetValue(idFieldDescriptor, warrant);
                        if ( String.IsNullOrEmpty(idStrValue) == false )
                        {
                            try
                            {
                                // Non-GUID text makes Guid.Parse throw. The catch below logs it
                                // and skips that entity, and the remaining links are still
                                // processed.
                                Guid idGuid = Guid.Parse(idStrValue);
                                CustomSubEntity cse = mgr.GetCustomEntityByID(idGuid, customEntityName);
                                if ( cse != null )
                                {
                                    templateCfds.Add(cse, mefds);
                                }
                            }
                            catch ( Exception ex )
                            {
                                m_Logger.Log("Error converting id string to GUID in Attorney Mail Merge: " + ex.Message, LogLevel.ERROR);
                            }
                        }
                    }
                }

                m_Logger.Log("got descriptors");
                m_Logger.Log("Setting up datatable");
                foreach ( MutableEntityFieldDescriptor mefd in cfds )
                {
                    // The columns are named after the display name, for example "CONTACT:City".
                    // Adding a duplicate column name throws, and the outer catch then returns a
                    // table that has no row.
                    table.Columns.Add("CONTACT:" + mefd.DisplayName);
                }
                if ( templateCfds != null )
                {
                    foreach ( KeyValuePair<CustomSubEntity, List<MutableEntityFieldDescriptor>> kvp in templateCfds )
                    {
                        CustomSubEntity entity = kvp.Key;
                        foreach ( MutableEntityFieldDescriptor mefd in kvp.Value )
                        {
                            table.Columns.Add(entity.EntityName.ToUpper() + ":" + mefd.DisplayName);
                        }
                    }
                }


                DataRow dr = table.NewRow();
                foreach ( DataColumn dc in table.Columns )
                {
                    // Only the first two pieces are used, so a display name that contains ':' will
                    // not match its field. For example "CONTACT:Phone: Home" looks up "Phone".
                    string[] pieces = dc.ColumnName.Split(':');
                    // Without a warrant, every column starts with CONTACT, so the warrant
                    // comparison that follows is never evaluated with a null warrant.
                    if ( pieces[0] == "CONTACT" )
                    {
                        dr[dc.ColumnName] = mgr.GetContactFieldValue(pieces[1], contact);
                    }
                    else if ( pieces[0].ToUpper() == warrant.EntityName.ToUpper() )
                    {
                        // Warrant columns are matched by entity name without regard to case and
                        // read from the warrant record itself.
                        dr[dc.ColumnName] = mgr.GetCustomFieldValue(pieces[1], warrant.EntityName, warrant);
                    }
                    else
                    {
                        try
                        {
                            // Every key is checked and the last match wins, so linked entities
                            // that share a name leave only the last one's value in their shared
                            // columns.
                            foreach ( CustomSubEntity cse in templateCfds.Keys )
                            {
                                if ( cse.EntityName.ToUpper() == pieces[0].ToUpper() )
                                {
                                    dr[dc.ColumnName] = mgr.GetCustomFieldValue(pieces[1], cse.EntityName, cse);
                                }
                            }
                        }
                        catch ( Exception ex )
                        {
                            Logger.GetInstance.Log("Error building merge fields in Attorney Mail Merge: " + ex.Message, LogLevel.ERROR);
                        }

                    }
                }


                // Exactly one row is added. It is the data a single merge produces.
                table.Rows.Add(dr);
                m_Logger.Log("added row");
            }
            catch ( Exception ex )
            {
                Logger.GetInstance.Log("Error creating mail merge table in Attorney Mail Merge: " + ex.Message, LogLevel.ERROR);
            }
            // If an exception was caught, the columns added before it are kept, and there may be
            // no row.
            return table;
        }

        /// <summary>
        /// Builds the same column layout for contacts, "WARRANT" and "firearmsProperty" but adds no
        /// rows. The prefixes are upper case to match the names CreateMergeTable produces. Returns
        /// null when unlicensed.
        /// </summary>
        public DataTable CreateMergeTableNoData()
        {
            DataTable table = null;
            if ( !QLicenseManager.GetInstance.IsLicenseActivated() )
            {
                return null;
            }
            // Logs the same message as CreateMergeTable, so the log does not show which of the two
            // methods ran.
            m_Logger.Log("MailMergeHelper.CreateMergeTable");
            table = new DataTable();
            try
            {
                CustomTableManager mgr = new CustomTableManager(m_Framework);
                List<MutableEntityFieldDescriptor> cfds = mgr.GetContactFieldDescriptors();
                List<MutableEntityFieldDescriptor> warrantCfds = mgr.GetCustomFieldDescriptors("WARRANT");
                List<MutableEntityFieldDescriptor> propCfds = mgr.GetCustomFieldDescriptors("firearmsProperty");

                foreach ( MutableEntityFieldDescriptor mefd in cfds )
                {
                    table.Columns.Add("CONTACT:" + mefd.DisplayName);
                }

                foreach ( MutableEntityFieldDescriptor mefd in warrantCfds )
                {
                    table.Columns.Add("WARRANT:" + mefd.DisplayName);
                }

                foreach ( MutableEntityFieldDescriptor mefd in propCfds )
                {
                    table.Columns.Add("FIREARMSPROPERTY:" + mefd.DisplayName);
                }

                m_Logger.Log("Added Mail Merge fields");
            }
            catch ( Exception ex )
            {
                Logger.GetInstance.Log("Error creating mail merge table in Attorney Mail Merge: " + ex.Message, LogLevel.ERROR);
            }
            // On a caught exception, the columns added up to that point are returned.
            return table;
        }
    }
}
