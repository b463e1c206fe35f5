/*
 * Opens Word files through a COM Word instance created from a class ID. It either returns a copy
 * of the document's mail-envelope Outlook item or opens a new visible document based on the file.
 * Each public operation first checks license activation and returns null or does nothing when it
 * is not activated. The two mail-item methods keep their instance in the application field, and
 * Dispose later quits it; the document method uses a local instance and leaves it running.
 */
namespace GALVONIX.MSWordProcessor
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;
    using GALVONIX.Lic;
    using Keystroke.Utilities.Word;
    using Microsoft.Office.Interop.Word;

    public partial class WordManager : IDisposable
    {
        private Application application;
        private Logger logger;
        /// <summary>
        /// Set by the first Dispose call so that later calls skip the quit.
        /// </summary>
        private bool disposed;

        public WordManager()
        {
            logger = Logger.GetInstance;
        }

        public object CreateMailItemFromTemplate(string fileName)
        {
            if (!QLicenseManager.GetInstance.IsLicenseActivated())
            {
                return null;
            }
            // Any instance already held in the field is quit first, so Dispose quits the one left.
            stop();
            // The class ID comes from a resource lookup, and Activator creates an instance of that
            // COM type on each call.
            application = (Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid((string)c.ResourceLookup.ey(0))));
            // Blocks the calling thread for two seconds before the Documents collection is
            // touched.
            Thread.Sleep(2000);
            Documents documents = application.Documents;
            object file = fileName;
            object missing = Type.Missing;
            Document document = documents.Open(ref file, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
            // The copy is taken before Close, so the returned item does not rely on the document
            // staying open.
            object item = ((Microsoft.Office.Interop.Outlook.MailItem)document.MailEnvelope.Item).Copy();
            // Missing arguments leave the save choice to Word's defaults, unlike
            // GetMailItemFromDoc, which passes wdDoNotSaveChanges.
            document.Close(ref missing, ref missing, ref missing);
            return item;
        }

        /// <summary>
        /// Quits the held Word instance, if any, and clears the field. Any exception, including one
        /// from logging, is swallowed, so callers and Dispose never see it.
        /// </summary>
        private void stop()
        {
            try
            {
                logger.Log((string)c.ResourceLookup.ey(76));
                if (this.application != null)
                {
                    object missing = Type.Missing;
                    this.application.Quit(ref missing, ref missing, ref missing);
                }
                this.application = null;
            }
            catch
            {
            }
        }

        public void CreateDocumentFromExistingFile(string fileName)
        {
            if (!QLicenseManager.GetInstance.IsLicenseActivated())
            {
                return;
            }
            Application application = null;
            try
            {
                application = (Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid((string)c.ResourceLookup.ey(0))));
                Thread.Sleep(2000);
                Documents documents = application.Documents;
                object template = fileName;
                object missing = Type.Missing;
                // Passing the file as the template argument creates a new unsaved document based
                // on it rather than opening the file itself.
                documents.Add(ref template, ref missing, ref missing, ref missing);
                // On success the local instance is never stored in the field, so Dispose does not
                // quit it and it stays open for the user.
                application.Visible = true;
                application.Activate();
            }
            catch (Exception)
            {
                // If CreateInstance itself failed, application is still null and the Quit call
                // throws into the empty catch.
                try
                {
                    object missing = Type.Missing;
                    application.Quit(ref missing, ref missing, ref missing);
                    application = null;
                }
                catch
                {
                }
                // Rethrows the original exception with its stack trace after the cleanup attempt.
                throw;
            }
        }

        /// <summary>
        /// The disposing flag is not read; both paths simply quit the held instance once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            stop();
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        public object GetMailItemFromDoc(string fileName)
        {
            if (!QLicenseManager.GetInstance.IsLicenseActivated())
            {
                return null;
            }
            stop();
            application = (Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid((string)c.ResourceLookup.ey(0))));
            Documents documents = application.Documents;
            object file = fileName;
            object missing = Type.Missing;
            Document document = documents.Open(ref file, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
            // Here the pause comes after Open, before the envelope is read.
            Thread.Sleep(2000);
            object result = ((Microsoft.Office.Interop.Outlook.MailItem)document.MailEnvelope.Item).Copy();
            object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
            document.Close(ref saveChanges, ref missing, ref missing);
            return result;
        }
    }
}
