using System;
using System.Drawing;
using System.Windows.Forms;

using QlmLicenseLib;
using QlmControls;

namespace EllaRen
{
    partial class ActivationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            QlmBaseControlProperties paramqlmBaseControlActiv1 = new QlmBaseControlProperties();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationForm));
            this.qlmWebBasicActivationControl1 = new QlmControls.QlmWebBasicActivationControl();
            this.SuspendLayout();
            // 
            // qlmWebBasicActivationControl1
            // 
            this.qlmWebBasicActivationControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(228)))), ((int)(((byte)(255)))));
            this.qlmWebBasicActivationControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.qlmWebBasicActivationControl1.Location = new System.Drawing.Point(0, 0);
            this.qlmWebBasicActivationControl1.Name = "qlmWebBasicActivationControl1";
            this.qlmWebBasicActivationControl1.QlmActivationKey = "";
            this.qlmWebBasicActivationControl1.QlmCloseButtonVisible = true;
            this.qlmWebBasicActivationControl1.QlmComputerID = "";
            this.qlmWebBasicActivationControl1.QlmComputerKey = "";
            this.qlmWebBasicActivationControl1.QlmEnableMultiByte = true;
            this.qlmWebBasicActivationControl1.QlmEncryptionKey = "DemoKey";
            this.qlmWebBasicActivationControl1.QlmEvaluationHaveKeyRadioButtonText = "I have a license key";
            this.qlmWebBasicActivationControl1.QlmEvaluationLicenseKey = "";
            this.qlmWebBasicActivationControl1.QlmEvaluationPerUser = true;
            this.qlmWebBasicActivationControl1.QlmEvaluationTrialChecked = false;
            this.qlmWebBasicActivationControl1.QlmEvaluationTrialHelpText = "";
            this.qlmWebBasicActivationControl1.QlmEvaluationTrialRadioButtonText = "I want to evaluate the software";
            this.qlmWebBasicActivationControl1.QlmEvaluationVisible = false;
            this.qlmWebBasicActivationControl1.QlmFavorMachineLevelLicenseKey = false;
            this.qlmWebBasicActivationControl1.QlmFormBackColor = System.Drawing.Color.LightGray;
            this.qlmWebBasicActivationControl1.QlmFormBackColor2 = System.Drawing.Color.WhiteSmoke;
            this.qlmWebBasicActivationControl1.QlmGUID = "{PRODUCT-GUID-PLACEHOLDER}";
            this.qlmWebBasicActivationControl1.QlmHeaderBackColor = System.Drawing.Color.Silver;
            this.qlmWebBasicActivationControl1.QlmHeaderBackColor2 = System.Drawing.Color.White;
            paramqlmBaseControlActiv1.EQlmEncryptionKey = "ENCRYPTED-ENCRYPTION-KEY-PLACEHOLDER";
            paramqlmBaseControlActiv1.EQlmGUID = "ENCRYPTED-PRODUCT-GUID-PLACEHOLDER";
            paramqlmBaseControlActiv1.EQlmProductID = "ENCRYPTED-PRODUCT-ID-PLACEHOLDER";
            paramqlmBaseControlActiv1.EQlmWebCommunicationEncryptionKey = "ENCRYPTED-WEB-COMMUNICATION-KEY-PLACEHOLDER";
            paramqlmBaseControlActiv1.QlmComputerID = "";
            paramqlmBaseControlActiv1.QlmEnableMultiByte = true;
            paramqlmBaseControlActiv1.QlmEncryptionKey = "DemoKey";
            paramqlmBaseControlActiv1.QlmEvaluationLicenseKey = "";
            paramqlmBaseControlActiv1.QlmEvaluationPerUser = true;
            paramqlmBaseControlActiv1.QlmFavorMachineLevelLicenseKey = false;
            paramqlmBaseControlActiv1.QlmFormatLicenseKey = true;
            paramqlmBaseControlActiv1.QlmFormatLicenseKeyGroupSize = ((byte)(5));
            paramqlmBaseControlActiv1.QlmGUID = "{PRODUCT-GUID-PLACEHOLDER}";
            paramqlmBaseControlActiv1.QlmLicenseStatus = QlmLicenseLib.ELicenseStatus.lsEvaluation;
            paramqlmBaseControlActiv1.QlmLicenseType = QlmControls.QlmBaseControl.LicenseType.ltSite;
            paramqlmBaseControlActiv1.QlmMajorVersion = ((byte)(1));
            paramqlmBaseControlActiv1.QlmMinorVersion = ((byte)(0));
            paramqlmBaseControlActiv1.QlmOverrideKeyStoreRegistry = "";
            paramqlmBaseControlActiv1.QlmProductID = 4;
            paramqlmBaseControlActiv1.QlmProductName = "Act 4 Support";
            paramqlmBaseControlActiv1.QlmPublicKey = "Q9FGhtIoahyCqQ==";
            paramqlmBaseControlActiv1.QlmStoreKeysLocation = QlmLicenseLib.EStoreKeysTo.skComputerDefaultGlobalKey;
            paramqlmBaseControlActiv1.QlmStoreKeysOptions = QlmLicenseLib.EStoreKeysOptions.soBoth;
            paramqlmBaseControlActiv1.QlmValidateCertificate = true;
            paramqlmBaseControlActiv1.QlmVersion = "5.0.00";
            paramqlmBaseControlActiv1.QlmWebCommunicationEncryptionKey = "{WEB-COMMUNICATION-KEY-PLACEHOLDER}";
            paramqlmBaseControlActiv1.QlmWebServiceUrl = "http://activation.example/qlm/qlmservice.asmx";
            this.qlmWebBasicActivationControl1.QlmLicenseProperties = paramqlmBaseControlActiv1;
            this.qlmWebBasicActivationControl1.QlmLicenseType = QlmControls.QlmBaseControl.LicenseType.ltSite;
            this.qlmWebBasicActivationControl1.QlmLogoFont = new System.Drawing.Font("Calibri", 13F);
            this.qlmWebBasicActivationControl1.QlmLogoImage = ((System.Drawing.Image)(resources.GetObject("qlmWebBasicActivationControl1.QlmLogoImage")));
            this.qlmWebBasicActivationControl1.QlmLogoText = "Act 4 Support";
            this.qlmWebBasicActivationControl1.QlmMajorVersion = ((byte)(1));
            this.qlmWebBasicActivationControl1.QlmMinorVersion = ((byte)(0));
            this.qlmWebBasicActivationControl1.QlmOverrideKeyStoreRegistry = "";
            this.qlmWebBasicActivationControl1.QlmProductID = 4;
            this.qlmWebBasicActivationControl1.QlmProductName = "Act 4 Support";
            this.qlmWebBasicActivationControl1.QlmProxyButtonVisible = true;
            this.qlmWebBasicActivationControl1.QlmPublicKey = "Q9FGhtIoahyCqQ==";
            this.qlmWebBasicActivationControl1.QlmStoreKeysLocation = QlmLicenseLib.EStoreKeysTo.skComputerDefaultGlobalKey;
            this.qlmWebBasicActivationControl1.QlmStoreKeysOptions = QlmLicenseLib.EStoreKeysOptions.soBoth;
            this.qlmWebBasicActivationControl1.QlmValidateCertificate = true;
            this.qlmWebBasicActivationControl1.QlmVersion = "5.0.00";
            this.qlmWebBasicActivationControl1.QlmWebCommunicationEncryptionKey = "{WEB-COMMUNICATION-KEY-PLACEHOLDER}";
            this.qlmWebBasicActivationControl1.QlmWebServiceUrl = "http://activation.example/qlm/qlmservice.asmx";
            this.qlmWebBasicActivationControl1.Size = new System.Drawing.Size(532, 397);
            this.qlmWebBasicActivationControl1.TabIndex = 1;
            this.qlmWebBasicActivationControl1.QlmClose += new QlmControls.QlmWebBasicActivationControl.QlmCloseHandler(this.qlmWebBasicActivationControl1_QlmClose);
            // 
            // ActivationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 397);
            this.Controls.Add(this.qlmWebBasicActivationControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Act 4 Support";
            this.Load += new System.EventHandler(this.ActivationForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private QlmWebBasicActivationControl qlmWebBasicActivationControl1;
    }
}
