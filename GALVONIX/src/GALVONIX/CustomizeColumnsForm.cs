/*
 * A dialog for picking and ordering grid columns. The caller sets ContactFields, CustomTableFields
 * and SavedTicketFields, then shows the form. Load fills the two drop-downs with names and the
 * list box with the saved GridFieldMap entries. The add buttons append new entries tagged Contact
 * or CustomField, and the arrow and remove buttons edit the list at its first selected index. OK
 * copies the list in order into SavedTicketFields and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace GALVONIX
{
    public partial class CustomizeColumnsForm : RibbonForm
    {
        /// <summary>
        /// The ordered column choices, used both ways: read at Load to fill lstFields and replaced
        /// on OK. If the form closes any other way, the value the caller set is left as it was.
        /// </summary>
        private List<GridFieldMap> savedTicketFields;
        /// <summary>
        /// Names offered in cbxCustomFields; each one added from there becomes a CustomField entry.
        /// </summary>
        private List<string> customTableFields;
        /// <summary>
        /// Names offered in cbxStandardFields; each one added from there becomes a Contact entry.
        /// </summary>
        private List<string> contactFields;

        private IContainer components;
        private Label lblAvailableFields;
        private ComboBox cbxStandardFields;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnMoveDown;
        private Button btnMoveUp;
        private ListBox lstFields;
        private Button btnOK;
        private Button btnCustomFields;
        private ComboBox cbxCustomFields;
        private Label lblCustomFields;
        private RibbonControl ribbonControl;

        public CustomizeColumnsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This setter is public, while the two name lists can only be set from inside the
        /// assembly.
        /// </summary>
        public List<GridFieldMap> SavedTicketFields { get => savedTicketFields; set => savedTicketFields = value; }
        public List<string> CustomTableFields { get => customTableFields; internal set => customTableFields = value; }
        public List<string> ContactFields { get => contactFields; internal set => contactFields = value; }

        private void CustomizeColumnsForm_Load(object sender, EventArgs e)
        {
            // Both combo boxes are Sorted, so names show alphabetically whatever order the lists
            // give; the list box keeps the SavedTicketFields order.
            cbxStandardFields.Items.Clear();
            // ContactFields, CustomTableFields and SavedTicketFields must all be set before the
            // form loads, because a null list throws here or in the loop below.
            cbxStandardFields.Items.AddRange(contactFields.ToArray());
            cbxCustomFields.Items.Clear();
            cbxCustomFields.Items.AddRange(customTableFields.ToArray());
            lstFields.Items.Clear();
            // No DisplayMember is set, so the list box shows each GridFieldMap through its
            // ToString.
            foreach (GridFieldMap item in savedTicketFields)
            {
                lstFields.Items.Add(item);
            }
        }

        /// <summary>
        /// Builds a Contact entry from the chosen contact name and appends it at the end of the
        /// list.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            GridFieldMap newField = null;
            // With DropDownList style, Text is empty until an item is chosen, so nothing is added
            // without a selection.
            if (cbxStandardFields.Text != string.Empty)
            {
                newField = new GridFieldMap();
                newField.FieldName = cbxStandardFields.Text;
                newField.RecordType = CRecordType.Contact;
                // Contains compares using Equals. A freshly built GridFieldMap therefore matches
                // an existing entry only if GridFieldMap defines value equality; otherwise
                // duplicates are added.
                if (!lstFields.Items.Contains(newField))
                {
                    lstFields.Items.Add(newField);
                }
            }
        }

        /// <summary>
        /// Same steps as btnAdd_Click, but reads the custom-field box and tags the entry
        /// CustomField.
        /// </summary>
        private void btnCustomFields_Click(object sender, EventArgs e)
        {
            GridFieldMap newField = null;
            if (cbxCustomFields.Text != string.Empty)
            {
                newField = new GridFieldMap();
                newField.FieldName = cbxCustomFields.Text;
                newField.RecordType = CRecordType.CustomField;
                if (!lstFields.Items.Contains(newField))
                {
                    lstFields.Items.Add(newField);
                }
            }
        }

        /// <summary>
        /// Swaps the selected entry with the one above. For example, with [A, B, C] and C selected
        /// at index 2, C is removed and inserted at 1, giving [A, C, B] with C still selected. At
        /// index 0 nothing happens.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            int index;
            object item;

            if (lstFields.SelectedIndices != null && lstFields.SelectedIndices.Count > 0)
            {
                // Only the first selected index is acted on.
                index = lstFields.SelectedIndices[0];
                if (index > 0)
                {
                    item = lstFields.Items[index];
                    lstFields.Items.RemoveAt(index);
                    lstFields.Items.Insert(index - 1, item);
                    // Removing the item drops its selection, so it is reselected at its new
                    // position and repeated clicks keep moving the same item.
                    lstFields.SetSelected(index - 1, true);
                }
            }
        }

        /// <summary>
        /// Mirror of btnMoveUp_Click. With [A, B, C] and A selected at index 0, the result is [B,
        /// A, C] with A selected at index 1.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            int index;
            object item;

            if (lstFields.SelectedIndices != null && lstFields.SelectedIndices.Count > 0)
            {
                index = lstFields.SelectedIndices[0];
                // Count is at least one here because an item is selected, so this blocks moving
                // the last item past the end.
                if (index != lstFields.Items.Count - 1)
                {
                    item = lstFields.Items[index];
                    lstFields.Items.RemoveAt(index);
                    lstFields.Items.Insert(index + 1, item);
                    lstFields.SetSelected(index + 1, true);
                }
            }
        }

        /// <summary>
        /// The removed entry is gone only from the list box; it drops out of SavedTicketFields only
        /// when OK copies the list.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            int index;

            if (lstFields.SelectedIndices != null && lstFields.SelectedIndices.Count > 0)
            {
                index = lstFields.SelectedIndices[0];
                // Nothing is selected afterwards, so the next remove needs a new selection.
                lstFields.Items.RemoveAt(index);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A new list is built instead of editing savedTicketFields, so the list object the
            // caller passed in is never changed.
            List<GridFieldMap> finalList = new List<GridFieldMap>();

            // Assemble the final list of selected fields from this listbox.
            foreach (var f in lstFields.Items)
            {
                // This cast holds because both add handlers and Load only put GridFieldMap items
                // in the list.
                finalList.Add((GridFieldMap)f);
            }
            // The list order becomes the column order handed back to the caller, and a new list
            // replaces the old one.
            savedTicketFields = finalList;
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The controls in Controls are disposed through base.Dispose; this step covers only
            // components held in the components container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeColumnsForm));
            this.lblAvailableFields = new System.Windows.Forms.Label();
            this.cbxStandardFields = new System.Windows.Forms.ComboBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lstFields = new System.Windows.Forms.ListBox();
            this.btnCustomFields = new System.Windows.Forms.Button();
            this.cbxCustomFields = new System.Windows.Forms.ComboBox();
            this.lblCustomFields = new System.Windows.Forms.Label();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 1;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowCategoryInCaption = false;
            this.ribbonControl.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowFullScreenButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            this.ribbonControl.ShowQatLocationSelector = false;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(375, 27);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // lblAvailableFields
            // 
            this.lblAvailableFields.AutoSize = true;
            this.lblAvailableFields.Location = new System.Drawing.Point(12, 247);
            this.lblAvailableFields.Name = "lblAvailableFields";
            this.lblAvailableFields.Size = new System.Drawing.Size(74, 13);
            this.lblAvailableFields.TabIndex = 12;
            this.lblAvailableFields.Text = "Contact Fields";
            // 
            // cbxStandardFields
            // 
            this.cbxStandardFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxStandardFields.FormattingEnabled = true;
            this.cbxStandardFields.Location = new System.Drawing.Point(90, 242);
            this.cbxStandardFields.Name = "cbxStandardFields";
            this.cbxStandardFields.Size = new System.Drawing.Size(184, 21);
            this.cbxStandardFields.Sorted = true;
            this.cbxStandardFields.TabIndex = 11;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(280, 242);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 7;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Image = global::Resources.AppInfo.GetBitmapImage15();
            this.btnRemove.Location = new System.Drawing.Point(323, 111);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(32, 31);
            this.btnRemove.TabIndex = 8;
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Image = global::Resources.AppInfo.GetBitmapImage5();
            this.btnMoveDown.Location = new System.Drawing.Point(323, 74);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(32, 31);
            this.btnMoveDown.TabIndex = 9;
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Image = global::Resources.AppInfo.GetBitmapImage6();
            this.btnMoveUp.Location = new System.Drawing.Point(323, 37);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(32, 31);
            this.btnMoveUp.TabIndex = 10;
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // lstFields
            // 
            this.lstFields.FormattingEnabled = true;
            this.lstFields.Location = new System.Drawing.Point(12, 37);
            this.lstFields.Name = "lstFields";
            this.lstFields.Size = new System.Drawing.Size(305, 199);
            this.lstFields.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(146, 306);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cbxCustomFields
            // 
            this.cbxCustomFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCustomFields.FormattingEnabled = true;
            this.cbxCustomFields.Location = new System.Drawing.Point(90, 269);
            this.cbxCustomFields.Name = "cbxCustomFields";
            this.cbxCustomFields.Size = new System.Drawing.Size(184, 21);
            this.cbxCustomFields.Sorted = true;
            this.cbxCustomFields.TabIndex = 11;
            // 
            // lblCustomFields
            // 
            this.lblCustomFields.AutoSize = true;
            this.lblCustomFields.Location = new System.Drawing.Point(12, 274);
            this.lblCustomFields.Name = "lblCustomFields";
            this.lblCustomFields.Size = new System.Drawing.Size(64, 13);
            this.lblCustomFields.TabIndex = 12;
            this.lblCustomFields.Text = "Custom Fields";
            // 
            // btnCustomFields
            // 
            this.btnCustomFields.Location = new System.Drawing.Point(280, 269);
            this.btnCustomFields.Name = "btnCustomFields";
            this.btnCustomFields.Size = new System.Drawing.Size(75, 23);
            this.btnCustomFields.TabIndex = 7;
            this.btnCustomFields.Text = "Add";
            this.btnCustomFields.UseVisualStyleBackColor = true;
            this.btnCustomFields.Click += new System.EventHandler(this.btnCustomFields_Click);
            // 
            // CustomizeColumnsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(375, 338);
            this.Controls.Add(this.lblCustomFields);
            this.Controls.Add(this.lblAvailableFields);
            this.Controls.Add(this.cbxCustomFields);
            this.Controls.Add(this.cbxStandardFields);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnMoveDown);
            this.Controls.Add(this.btnMoveUp);
            this.Controls.Add(this.btnCustomFields);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lstFields);
            this.Controls.Add(this.ribbonControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomizeColumnsForm";
            this.Ribbon = this.ribbonControl;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Customize Columns";
            this.Load += new System.EventHandler(this.CustomizeColumnsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
