// Stand-in for the licence library (QlmLicenseLib) and its activation server, which can't be had
// here. The server always refuses: there is no stored licence, no activation and no valid expiry
// date, and no key is made. Nothing (a setting, a date, a test or a start) makes it answer otherwise.
using System;

namespace QlmLicenseLib
{
    public enum ELicenseStatus
    {
        lsNotActivated,
        lsEvaluation
    }

    public enum EStoreKeysTo
    {
        skComputerDefaultGlobalKey
    }

    public enum EStoreKeysOptions
    {
        soBoth
    }

    public class LicenseServer
    {
        public const string Refusal = "Activation refused: the licence server accepts no key.";

        // The licence stored on this computer: there is none.
        public bool ReadStoredLicense(out string licenseKey, out string licensePrefix)
        {
            licenseKey = null;
            licensePrefix = null;
            return false;
        }

        public bool ValidateLicense(string licenseKey, out ELicenseStatus status)
        {
            status = ELicenseStatus.lsNotActivated;
            return false;
        }

        public bool GetExpiryDate(string licenseKey, out DateTime expiryDate)
        {
            expiryDate = DateTime.MinValue;
            return false;
        }

        public bool ActivateLicense(string webServiceUrl, string licenseKey, out string response)
        {
            response = Refusal;
            return false;
        }
    }
}
