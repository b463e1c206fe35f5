/*
 * The caller sets ColorSettings, which is copied, and PriorityList, then shows the form and reads
 * ColorSettings back after OK. Choosing a priority shows its colour in the combo box. Choosing a
 * colour writes it into the copy, and a new entry is added for a priority that had none.
 * Priorities are matched without regard to case, so "High" finds an entry stored as "high".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GALVONIX.GlobalConfig;

namespace GALVONIX
{
    /// <summary>
    /// Picks the colour the ticket list gives each priority. It works on copies of the settings
    /// it is given, so Cancel leaves the caller's list as it was.
    /// </summary>
    public class PriorityColorEditor : Form
    {
        private List<ColorSettings> colorSettings = new List<ColorSettings>();
        private ListBox priorityListBox;
        private ComboBox colorComboBox;
        private Button okButton;
        private Button cancelButton;

        public PriorityColorEditor()
        {
            InitializeComponent();
            // Lists every named KnownColor that is not a system colour, by name. A stored colour
            // is therefore shown only if its Name is one of these names.
            colorComboBox.Items.AddRange(Enum.GetValues(typeof(KnownColor)).Cast<KnownColor>()
                .Where(c => !Color.FromKnownColor(c).IsSystemColor).Select(c => (object)c.ToString()).ToArray());
        }

        public List<ColorSettings> ColorSettings
        {
            get { return colorSettings; }
            // Each entry is copied, so edits never reach the caller's objects. A null value throws
            // ArgumentNullException from Select.
            set { colorSettings = value.Select(c => new ColorSettings { Priority = c.Priority, Color = c.Color }).ToList(); }
        }

        /// <summary>
        /// Write-only. Setting it replaces all items, and the handlers cast the selected item to
        /// string.
        /// </summary>
        public List<string> PriorityList
        {
            set
            {
                priorityListBox.Items.Clear();
                priorityListBox.Items.AddRange(value.ToArray());
            }
        }

        private ColorSettings FindSetting(string priority)
        {
            // With duplicate priorities, the first match wins.
            return colorSettings.FirstOrDefault(c => string.Equals(c.Priority, priority, StringComparison.OrdinalIgnoreCase));
        }

        private void OnPrioritySelected(object sender, EventArgs e)
        {
            ColorSettings setting = FindSetting((string)priorityListBox.SelectedItem);
            // A priority without a colour, or with one not in the list, shows no selection.
            colorComboBox.SelectedItem = setting == null ? null : setting.Color.Name;
        }

        private void OnColorSelected(object sender, EventArgs e)
        {
            // Also runs when OnPrioritySelected sets the combo box in code. If the combo box was
            // set to null, this returns here; if it was set to a name, the same colour is written
            // back.
            if (priorityListBox.SelectedItem == null || colorComboBox.SelectedItem == null)
            {
                return;
            }
            ColorSettings setting = FindSetting((string)priorityListBox.SelectedItem);
            if (setting == null)
            {
                setting = new ColorSettings { Priority = (string)priorityListBox.SelectedItem };
                colorSettings.Add(setting);
            }
            // Color.FromName keeps the name, so Color.Name later matches the combo item again.
            setting.Color = Color.FromName((string)colorComboBox.SelectedItem);
        }

        private void InitializeComponent()
        {
            this.priorityListBox = new System.Windows.Forms.ListBox();
            this.colorComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // priorityListBox
            // 
            this.priorityListBox.Location = new System.Drawing.Point(12, 12);
            this.priorityListBox.Name = "priorityListBox";
            this.priorityListBox.Size = new System.Drawing.Size(180, 160);
            this.priorityListBox.SelectedIndexChanged += new System.EventHandler(this.OnPrioritySelected);
            // 
            // colorComboBox
            // 
            this.colorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorComboBox.Location = new System.Drawing.Point(204, 12);
            this.colorComboBox.Name = "colorComboBox";
            this.colorComboBox.Size = new System.Drawing.Size(150, 21);
            this.colorComboBox.SelectedIndexChanged += new System.EventHandler(this.OnColorSelected);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(198, 184);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(279, 184);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // PriorityColorEditor
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(366, 219);
            this.Controls.Add(this.priorityListBox);
            this.Controls.Add(this.colorComboBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PriorityColorEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Priority Colors";
            this.ResumeLayout(false);
        }
    }
}
