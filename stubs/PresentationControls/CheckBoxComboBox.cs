// Stand-in for the third-party check-box combo box (PresentationControls): a combo box whose
// items each carry a checked state. Picking an item in the list checks or unchecks it; the
// items are drawn with their check box, and the box shows the checked items' text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PresentationControls
{
    public class CheckBoxProperties
    {
        public FlatStyle FlatStyle { get; set; }
        public Color ForeColor { get; set; }
    }

    public class CheckBoxComboBoxItem
    {
        internal CheckBoxComboBoxItem(object comboBoxItem) { ComboBoxItem = comboBoxItem; }
        public object ComboBoxItem { get; }
        public bool Checked { get; set; }
        public override string ToString() { return Convert.ToString(ComboBoxItem); }
    }

    public class CheckBoxComboBoxItemList : List<CheckBoxComboBoxItem> { }

    public class CheckBoxComboBox : ComboBox
    {
        readonly CheckBoxComboBoxItemList checkBoxItems = new CheckBoxComboBoxItemList();

        public CheckBoxComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public CheckBoxProperties CheckBoxProperties { get; set; } = new CheckBoxProperties();
        public string DisplayMemberSingleItem { get; set; }

        /// <summary>One entry per item of Items, in the same order, keeping each checked state.</summary>
        public CheckBoxComboBoxItemList CheckBoxItems
        {
            get
            {
                List<CheckBoxComboBoxItem> old = new List<CheckBoxComboBoxItem>(checkBoxItems);
                checkBoxItems.Clear();
                foreach (object item in Items)
                {
                    CheckBoxComboBoxItem entry = old.FirstOrDefault(o => Equals(o.ComboBoxItem, item));
                    old.Remove(entry);
                    checkBoxItems.Add(entry ?? new CheckBoxComboBoxItem(item));
                }
                return checkBoxItems;
            }
        }

        /// <summary>The checked items' text, separated by commas.</summary>
        public override string Text
        {
            get { return string.Join(", ", CheckBoxItems.Where(i => i.Checked).Select(i => i.ToString())); }
            set { base.Text = value; }
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            if (SelectedIndex >= 0)
            {
                CheckBoxComboBoxItem item = CheckBoxItems[SelectedIndex];
                item.Checked = !item.Checked;
            }
            base.OnSelectionChangeCommitted(e);
            // No item stays selected, so the box shows the checked items and any item can be
            // picked again.
            if (IsHandleCreated)
                BeginInvoke((Action)(() => { SelectedIndex = -1; Invalidate(); }));
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            bool inList = (e.State & DrawItemState.ComboBoxEdit) == 0 && e.Index >= 0;
            string text = inList ? (CheckBoxItems[e.Index].Checked ? "[x] " : "[ ] ") + Items[e.Index] : Text;
            TextRenderer.DrawText(e.Graphics, text, e.Font ?? Font, e.Bounds, inList ? e.ForeColor : ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            base.OnDrawItem(e);
        }
    }
}
