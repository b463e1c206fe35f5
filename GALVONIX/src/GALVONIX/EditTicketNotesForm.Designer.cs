using System;
using System.Windows.Forms;
using Resources;

namespace GALVONIX
{
    partial class EditTicketNotesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button lmirButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.CheckBox billableCheck;
        private System.Windows.Forms.TextBox companyTxt;
        private System.Windows.Forms.TextBox contactTxt;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.BarButtonItem contactAltBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem newTicketBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.BarButtonItem saveTicketBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem contactBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem scheduleTicketBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem templateBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem deleteTicketBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private System.Windows.Forms.GroupBox ticketInfo;
        private DevExpress.XtraBars.PopupMenu templatePopupMenu;
        private DevExpress.XtraBars.BarButtonItem emailDocumentBarButtonItem;
        private DevExpress.XtraBars.PopupMenu scheduleTicketContactsPopupMenu;
        private DevExpress.XtraBars.PopupMenu printTicketTemplatePopupMenu;
        private System.Windows.Forms.TextBox contractTxt;
        private System.Windows.Forms.Label remainingLabel;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label lSLStatus;
        private System.Windows.Forms.GroupBox ticketInfo2;
        private DevExpress.XtraDataLayout.DataLayoutControl dataLayoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraBars.BarButtonItem formsBarButtonItem;
        private DevExpress.XtraBars.PopupMenu formsPopupMenu;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTicketNotesForm));
            this.lmirButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.contactAltBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.newTicketBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveTicketBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.contactBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.scheduleTicketBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.templateBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.templatePopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.deleteTicketBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.emailDocumentBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.formsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ticketInfo = new System.Windows.Forms.GroupBox();
            this.contactTxt = new System.Windows.Forms.TextBox();
            this.companyTxt = new System.Windows.Forms.TextBox();
            this.billableCheck = new System.Windows.Forms.CheckBox();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.scheduleTicketContactsPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.printTicketTemplatePopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.contractTxt = new System.Windows.Forms.TextBox();
            this.remainingLabel = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.lSLStatus = new System.Windows.Forms.Label();
            this.ticketInfo2 = new System.Windows.Forms.GroupBox();
            this.dataLayoutControl1 = new DevExpress.XtraDataLayout.DataLayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.formsPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templatePopupMenu)).BeginInit();
            this.ticketInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scheduleTicketContactsPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printTicketTemplatePopupMenu)).BeginInit();
            this.ticketInfo2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataLayoutControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formsPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // lmirButton
            // 
            this.lmirButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.lmirButton.Location = new System.Drawing.Point(711, 777);
            this.lmirButton.Name = "lmirButton";
            this.lmirButton.Size = new System.Drawing.Size(78, 23);
            this.lmirButton.TabIndex = 17;
            this.lmirButton.Text = "LMIR";
            this.lmirButton.UseVisualStyleBackColor = true;
            this.lmirButton.Click += new EventHandler(this.saveTicket);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(795, 777);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 18;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            // 
            // ribbonControl
            // 
            this.ribbonControl.AllowMinimizeRibbon = false;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.ribbonControl.SearchEditItem,
            this.contactAltBarButtonItem,
            this.newTicketBarButtonItem,
            this.saveTicketBarButtonItem,
            this.contactBarButtonItem,
            this.scheduleTicketBarButtonItem,
            this.templateBarButtonItem,
            this.deleteTicketBarButtonItem,
            this.emailDocumentBarButtonItem,
            this.formsBarButtonItem});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 12;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.OptionsPageCategories.ShowCaptions = false;
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            this.ribbonControl.ShowQatLocationSelector = false;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(898, 132);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // contactAltBarButtonItem
            // 
            this.contactAltBarButtonItem.Caption = "Contact";
            this.contactAltBarButtonItem.Id = 1;
            this.contactAltBarButtonItem.ImageOptions.Image = AppInfo.contact;
            this.contactAltBarButtonItem.ImageOptions.LargeImage = AppInfo.contact;
            this.contactAltBarButtonItem.Name = "contactAltBarButtonItem";
            // 
            // newTicketBarButtonItem
            // 
            this.newTicketBarButtonItem.Caption = "New Ticket";
            this.newTicketBarButtonItem.Id = 2;
            this.newTicketBarButtonItem.Name = "newTicketBarButtonItem";
            this.newTicketBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.createTicket);
            // 
            // saveTicketBarButtonItem
            // 
            this.saveTicketBarButtonItem.Caption = "Save";
            this.saveTicketBarButtonItem.Id = 3;
            this.saveTicketBarButtonItem.ImageOptions.Image = AppInfo.GetBitmapImage37();
            this.saveTicketBarButtonItem.ImageOptions.LargeImage = AppInfo.GetBitmapImage37();
            this.saveTicketBarButtonItem.Name = "saveTicketBarButtonItem";
            this.saveTicketBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveTicketBarButtonItem_ItemClick);
            // 
            // contactBarButtonItem
            // 
            this.contactBarButtonItem.Caption = "Contact";
            this.contactBarButtonItem.Id = 4;
            this.contactBarButtonItem.ImageOptions.Image = AppInfo.contact;
            this.contactBarButtonItem.ImageOptions.LargeImage = AppInfo.contact;
            this.contactBarButtonItem.Name = "contactBarButtonItem";
            this.contactBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.contactBarButtonItem_ItemClick);
            // 
            // scheduleTicketBarButtonItem
            // 
            this.scheduleTicketBarButtonItem.Caption = "Schedule";
            this.scheduleTicketBarButtonItem.Id = 5;
            this.scheduleTicketBarButtonItem.ImageOptions.Image = AppInfo.GetBitmapImage29();
            this.scheduleTicketBarButtonItem.ImageOptions.LargeImage = AppInfo.GetBitmapImage29();
            this.scheduleTicketBarButtonItem.Name = "scheduleTicketBarButtonItem";
            this.scheduleTicketBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.scheduleTicketBarButtonItem_ItemClick);
            // 
            // templateBarButtonItem
            // 
            this.templateBarButtonItem.ActAsDropDown = true;
            this.templateBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.templateBarButtonItem.Caption = "Email";
            this.templateBarButtonItem.DropDownControl = this.templatePopupMenu;
            this.templateBarButtonItem.Id = 6;
            this.templateBarButtonItem.ImageOptions.Image = AppInfo.GetBitmapImage28();
            this.templateBarButtonItem.ImageOptions.LargeImage = AppInfo.GetBitmapImage28();
            this.templateBarButtonItem.Name = "templateBarButtonItem";
            this.templateBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.templateBarButtonItem_ItemClick);
            // 
            // templatePopupMenu
            // 
            this.templatePopupMenu.Name = "templatePopupMenu";
            this.templatePopupMenu.Ribbon = this.ribbonControl;
            // 
            // deleteTicketBarButtonItem
            // 
            this.deleteTicketBarButtonItem.Caption = "Delete";
            this.deleteTicketBarButtonItem.Id = 7;
            this.deleteTicketBarButtonItem.ImageOptions.Image = AppInfo.GetBitmapImage14();
            this.deleteTicketBarButtonItem.ImageOptions.LargeImage = AppInfo.GetBitmapImage14();
            this.deleteTicketBarButtonItem.Name = "deleteTicketBarButtonItem";
            this.deleteTicketBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteTicketBarButtonItem_ItemClick);
            // 
            // emailDocumentBarButtonItem
            // 
            this.emailDocumentBarButtonItem.Caption = "Email";
            this.emailDocumentBarButtonItem.Id = 10;
            this.emailDocumentBarButtonItem.ImageOptions.Image = AppInfo.GetBitmapImage28();
            this.emailDocumentBarButtonItem.ImageOptions.LargeImage = AppInfo.GetBitmapImage28();
            this.emailDocumentBarButtonItem.Name = "emailDocumentBarButtonItem";
            this.emailDocumentBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.emailDocumentBarButtonItem_ItemClick);
            // 
            // formsBarButtonItem
            // 
            this.formsBarButtonItem.ActAsDropDown = true;
            this.formsBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.formsBarButtonItem.Caption = "Forms";
            this.formsBarButtonItem.DropDownControl = this.formsPopupMenu;
            this.formsBarButtonItem.Id = 11;
            this.formsBarButtonItem.ImageOptions.Image = AppInfo.GetBitmapImage24();
            this.formsBarButtonItem.ImageOptions.LargeImage = AppInfo.GetBitmapImage25();
            this.formsBarButtonItem.Name = "formsBarButtonItem";
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup2,
            this.ribbonPageGroup4});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "ribbonPage1";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.saveTicketBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.deleteTicketBarButtonItem, true);
            this.ribbonPageGroup1.ItemLinks.Add(this.newTicketBarButtonItem, true);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Ticket";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.contactBarButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.scheduleTicketBarButtonItem);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "Contacts";
            // 
            // ribbonPageGroup4
            // 
            this.ribbonPageGroup4.ItemLinks.Add(this.emailDocumentBarButtonItem);
            this.ribbonPageGroup4.ItemLinks.Add(this.formsBarButtonItem);
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.Text = "Templates";
            // 
            // ticketInfo
            // 
            this.ticketInfo.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.ticketInfo.Controls.Add(this.contactTxt);
            this.ticketInfo.Controls.Add(this.companyTxt);
            this.ticketInfo.Location = new System.Drawing.Point(702, 42);
            this.ticketInfo.Name = "ticketInfo";
            this.ticketInfo.Size = new System.Drawing.Size(178, 75);
            this.ticketInfo.TabIndex = 20;
            this.ticketInfo.TabStop = false;
            this.ticketInfo.Text = "Ticket Info";
            // 
            // contactTxt
            // 
            this.contactTxt.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.contactTxt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.contactTxt.Cursor = System.Windows.Forms.Cursors.Hand;
            this.contactTxt.Location = new System.Drawing.Point(6, 18);
            this.contactTxt.Name = "contactTxt";
            this.contactTxt.ReadOnly = true;
            this.contactTxt.Size = new System.Drawing.Size(168, 21);
            this.contactTxt.TabIndex = 12;
            this.contactTxt.TextChanged += new EventHandler(this.contactTxt_TextChanged);
            this.contactTxt.DoubleClick += new EventHandler(this.contactTextBox_DoubleClick);
            // 
            // companyTxt
            // 
            this.companyTxt.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.companyTxt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.companyTxt.Location = new System.Drawing.Point(6, 42);
            this.companyTxt.Name = "companyTxt";
            this.companyTxt.ReadOnly = true;
            this.companyTxt.Size = new System.Drawing.Size(168, 21);
            this.companyTxt.TabIndex = 12;
            // 
            // billableCheck
            // 
            this.billableCheck.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.billableCheck.AutoSize = true;
            this.billableCheck.Location = new System.Drawing.Point(620, 781);
            this.billableCheck.Name = "billableCheck";
            this.billableCheck.Size = new System.Drawing.Size(83, 17);
            this.billableCheck.TabIndex = 16;
            this.billableCheck.Text = "Billed Ticket";
            this.billableCheck.UseVisualStyleBackColor = true;
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.ItemLinks.Add(this.contactAltBarButtonItem);
            this.ribbonPageGroup3.ItemLinks.Add(this.newTicketBarButtonItem);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.Text = "Ticket";
            // 
            // scheduleTicketContactsPopupMenu
            // 
            this.scheduleTicketContactsPopupMenu.Name = "scheduleTicketContactsPopupMenu";
            this.scheduleTicketContactsPopupMenu.Ribbon = this.ribbonControl;
            // 
            // printTicketTemplatePopupMenu
            // 
            this.printTicketTemplatePopupMenu.Name = "printTicketTemplatePopupMenu";
            this.printTicketTemplatePopupMenu.Ribbon = this.ribbonControl;
            // 
            // contractTxt
            // 
            this.contractTxt.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.contractTxt.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.contractTxt.Cursor = System.Windows.Forms.Cursors.Hand;
            this.contractTxt.ForeColor = System.Drawing.Color.Blue;
            this.contractTxt.Location = new System.Drawing.Point(104, 21);
            this.contractTxt.Name = "contractTxt";
            this.contractTxt.ReadOnly = true;
            this.contractTxt.Size = new System.Drawing.Size(173, 21);
            this.contractTxt.TabIndex = 12;
            this.contractTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.contractTxt.MouseDoubleClick += new MouseEventHandler(this.contractTxt_MouseDoubleClick);
            this.contractTxt.KeyDown += new KeyEventHandler(this.contractTxt_KeyDown);
            // 
            // remainingLabel
            // 
            this.remainingLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.remainingLabel.AutoSize = true;
            this.remainingLabel.Location = new System.Drawing.Point(97, 50);
            this.remainingLabel.Name = "remainingLabel";
            this.remainingLabel.Size = new System.Drawing.Size(0, 13);
            this.remainingLabel.TabIndex = 14;
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(4, 24);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(94, 13);
            this.labelStatus.TabIndex = 13;
            this.labelStatus.Text = "Contact Account";
            // 
            // lSLStatus
            // 
            this.lSLStatus.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lSLStatus.AutoSize = true;
            this.lSLStatus.Location = new System.Drawing.Point(4, 49);
            this.lSLStatus.Name = "lSLStatus";
            this.lSLStatus.Size = new System.Drawing.Size(85, 13);
            this.lSLStatus.TabIndex = 13;
            this.lSLStatus.Text = "Labor";
            // 
            // ticketInfo2
            // 
            this.ticketInfo2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.ticketInfo2.Controls.Add(this.lSLStatus);
            this.ticketInfo2.Controls.Add(this.labelStatus);
            this.ticketInfo2.Controls.Add(this.remainingLabel);
            this.ticketInfo2.Controls.Add(this.contractTxt);
            this.ticketInfo2.Location = new System.Drawing.Point(419, 42);
            this.ticketInfo2.Name = "ticketInfo2";
            this.ticketInfo2.Size = new System.Drawing.Size(283, 75);
            this.ticketInfo2.TabIndex = 25;
            this.ticketInfo2.TabStop = false;
            this.ticketInfo2.Text = "Ticket Contract And Dates";
            // 
            // dataLayoutControl1
            // 
            this.dataLayoutControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dataLayoutControl1.Location = new System.Drawing.Point(12, 138);
            this.dataLayoutControl1.Name = "dataLayoutControl1";
            this.dataLayoutControl1.Root = this.Root;
            this.dataLayoutControl1.Size = new System.Drawing.Size(874, 623);
            this.dataLayoutControl1.TabIndex = 27;
            this.dataLayoutControl1.Text = "dataLayoutControl1";
            this.dataLayoutControl1.FieldRetrieving += new EventHandler<DevExpress.XtraDataLayout.FieldRetrievingEventArgs>(this.dataLayoutControl1_FieldRetrieving);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(874, 623);
            this.Root.TextVisible = false;
            // 
            // formsPopupMenu
            // 
            this.formsPopupMenu.Name = "formsPopupMenu";
            this.formsPopupMenu.Ribbon = this.ribbonControl;
            // 
            // EditTicketNotesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(898, 812);
            this.Controls.Add(this.dataLayoutControl1);
            this.Controls.Add(this.ticketInfo2);
            this.Controls.Add(this.billableCheck);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.lmirButton);
            this.Controls.Add(this.ticketInfo);
            this.Controls.Add(this.ribbonControl);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.IconOptions.Icon")));
            this.Name = "EditTicketNotesForm";
            this.Ribbon = this.ribbonControl;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ticket Notes";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditTicketNotesForm_FormClosing);
            this.Load += new EventHandler(this.EditTicketNotesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templatePopupMenu)).EndInit();
            this.ticketInfo.ResumeLayout(false);
            this.ticketInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scheduleTicketContactsPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printTicketTemplatePopupMenu)).EndInit();
            this.ticketInfo2.ResumeLayout(false);
            this.ticketInfo2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataLayoutControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formsPopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
