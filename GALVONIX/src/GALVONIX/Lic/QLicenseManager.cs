/*
 * GetInstance gives the one shared instance. Initialize reads the stored key and prefix, then
 * refreshes the expiry date. It raises LicenseDeleted when a key it held before is no longer
 * stored. The other methods all pass the current LicenseKey to the licence library, so they answer
 * for whatever key the last Initialize read. Before the first Initialize, that key is null.
 */
using System;
using QlmLicenseLib;

namespace GALVONIX.Lic
{
    /// <summary>
    /// The plug-in's licence: asks the licence library for the licence stored on this computer
    /// and its expiry date, and reports what it answers.
    /// </summary>
    public class QLicenseManager
    {
        public delegate void LicenseDeletedEventHandler(object sender, EventArgs e);

        public event LicenseDeletedEventHandler LicenseDeleted;

        static readonly QLicenseManager instance = new QLicenseManager();

        readonly LicenseServer licenseServer = new LicenseServer();

        public static QLicenseManager GetInstance
        {
            get { return instance; }
        }

        public string LicenseKey { get; private set; }

        public string LicensePrefix { get; private set; }

        public DateTime LicenseExpirationDate { get; private set; }

        public bool IsLicenseExpirationDateValid { get; private set; }

        public void Initialize(object owner)
        {
            // Captured before LicenseKey is overwritten. On the first call it is null, so the
            // event cannot fire then.
            string previousKey = LicenseKey;
            string licenseKey, licensePrefix;
            licenseServer.ReadStoredLicense(out licenseKey, out licensePrefix);
            LicenseKey = licenseKey;
            LicensePrefix = licensePrefix;
            // Comes after LicenseKey is set, so the date belongs to the key just read.
            RefreshExpiryDate();

            // A licence held before and no longer stored has been deleted.
            if (!string.IsNullOrEmpty(previousKey) && string.IsNullOrEmpty(LicenseKey) && LicenseDeleted != null)
            {
                LicenseDeleted(this, EventArgs.Empty);
            }
        }

        public bool IsLicenseActivated()
        {
            ELicenseStatus status;
            // Only the boolean answer is returned, and the status is dropped.
            return licenseServer.ValidateLicense(LicenseKey, out status);
        }

        public void RefreshExpiryDate()
        {
            DateTime expiryDate;
            // When this answers false, LicenseExpirationDate still takes whatever the call wrote
            // to the out value.
            IsLicenseExpirationDateValid = licenseServer.GetExpiryDate(LicenseKey, out expiryDate);
            LicenseExpirationDate = expiryDate;
        }

        public QLicenseData GetLicenseData()
        {
            ELicenseStatus status;
            // The result is ignored; only the status is kept.
            licenseServer.ValidateLicense(LicenseKey, out status);
            return new QLicenseData { UserLicenceType = status };
        }
    }

    public class QLicenseData
    {
        public ELicenseStatus UserLicenceType { get; set; }
    }
}
