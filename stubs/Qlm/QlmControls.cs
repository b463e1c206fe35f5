// Stand-in for the licence library's controls (QlmControls): the activation control is a working
// WinForms control (key box, activate button, close button raising QlmClose) whose activation the
// server stand-in (QlmLicenseLib.LicenseServer) refuses. Appearance and options are plain properties.
using System;
using System.Drawing;
using System.Windows.Forms;
using QlmLicenseLib;

namespace QlmControls
{
    public class QlmBaseControl : UserControl
    {
        public enum LicenseType
        {
            ltSite
        }
    }

    public class QlmBaseControlProperties
    {
        public string EQlmEncryptionKey { get; set; }
        public string EQlmGUID { get; set; }
        public string EQlmProductID { get; set; }
        public string EQlmWebCommunicationEncryptionKey { get; set; }
        public string QlmComputerID { get; set; }
        public bool QlmEnableMultiByte { get; set; }
        public string QlmEncryptionKey { get; set; }
        public string QlmEvaluationLicenseKey { get; set; }
        public bool QlmEvaluationPerUser { get; set; }
        public bool QlmFavorMachineLevelLicenseKey { get; set; }
        public bool QlmFormatLicenseKey { get; set; }
        public byte QlmFormatLicenseKeyGroupSize { get; set; }
        public string QlmGUID { get; set; }
        public ELicenseStatus QlmLicenseStatus { get; set; }
        public QlmBaseControl.LicenseType QlmLicenseType { get; set; }
        public byte QlmMajorVersion { get; set; }
        public byte QlmMinorVersion { get; set; }
        public string QlmOverrideKeyStoreRegistry { get; set; }
        public int QlmProductID { get; set; }
        public string QlmProductName { get; set; }
        public string QlmPublicKey { get; set; }
        public EStoreKeysTo QlmStoreKeysLocation { get; set; }
        public EStoreKeysOptions QlmStoreKeysOptions { get; set; }
        public bool QlmValidateCertificate { get; set; }
        public string QlmVersion { get; set; }
        public string QlmWebCommunicationEncryptionKey { get; set; }
        public string QlmWebServiceUrl { get; set; }
    }

    public class QlmWebBasicActivationControl : QlmBaseControl
    {
        public delegate void QlmCloseHandler();
        public event QlmCloseHandler QlmClose;

        private readonly TextBox keyTextBox = new TextBox { Name = "keyTextBox", Location = new Point(12, 32), Width = 300 };
        private readonly Button activateButton = new Button { Name = "activateButton", Text = "Activate", Location = new Point(12, 64) };
        private readonly Button closeButton = new Button { Name = "closeButton", Text = "Close", Location = new Point(100, 64) };
        private readonly Label resultLabel = new Label { Name = "resultLabel", Location = new Point(12, 100), AutoSize = true };

        public QlmWebBasicActivationControl()
        {
            Controls.Add(new Label { Text = "License key:", Location = new Point(12, 12), AutoSize = true });
            Controls.AddRange(new Control[] { keyTextBox, activateButton, closeButton, resultLabel });
            // Activation here only puts the server's response text in the label. The computer,
            // product, key and key-store properties below are not passed on, and nothing is
            // stored, unlike the library's control.
            activateButton.Click += delegate
            {
                string response;
                new LicenseServer().ActivateLicense(QlmWebServiceUrl, keyTextBox.Text, out response);
                resultLabel.Text = response;
            };
            closeButton.Click += delegate
            {
                if (QlmClose != null)
                    QlmClose();
            };
        }

        public string QlmActivationKey { get { return keyTextBox.Text; } set { keyTextBox.Text = value; } }
        /// <summary>
        /// This is only stored: the close button stays visible whatever it is set to. Likewise the
        /// colours, logo and text properties below never change how the control looks.
        /// </summary>
        public bool QlmCloseButtonVisible { get; set; }
        public string QlmComputerID { get; set; }
        public string QlmComputerKey { get; set; }
        public bool QlmEnableMultiByte { get; set; }
        public string QlmEncryptionKey { get; set; }
        public string QlmEvaluationHaveKeyRadioButtonText { get; set; }
        public string QlmEvaluationLicenseKey { get; set; }
        public bool QlmEvaluationPerUser { get; set; }
        public bool QlmEvaluationTrialChecked { get; set; }
        public string QlmEvaluationTrialHelpText { get; set; }
        public string QlmEvaluationTrialRadioButtonText { get; set; }
        public bool QlmEvaluationVisible { get; set; }
        public bool QlmFavorMachineLevelLicenseKey { get; set; }
        public Color QlmFormBackColor { get; set; }
        public Color QlmFormBackColor2 { get; set; }
        public string QlmGUID { get; set; }
        public Color QlmHeaderBackColor { get; set; }
        public Color QlmHeaderBackColor2 { get; set; }
        public QlmBaseControlProperties QlmLicenseProperties { get; set; }
        public LicenseType QlmLicenseType { get; set; }
        public Font QlmLogoFont { get; set; }
        public Image QlmLogoImage { get; set; }
        public string QlmLogoText { get; set; }
        public byte QlmMajorVersion { get; set; }
        public byte QlmMinorVersion { get; set; }
        public string QlmOverrideKeyStoreRegistry { get; set; }
        public int QlmProductID { get; set; }
        public string QlmProductName { get; set; }
        public bool QlmProxyButtonVisible { get; set; }
        public string QlmPublicKey { get; set; }
        public EStoreKeysTo QlmStoreKeysLocation { get; set; }
        public EStoreKeysOptions QlmStoreKeysOptions { get; set; }
        public bool QlmValidateCertificate { get; set; }
        public string QlmVersion { get; set; }
        public string QlmWebCommunicationEncryptionKey { get; set; }
        public string QlmWebServiceUrl { get; set; }
    }
}
