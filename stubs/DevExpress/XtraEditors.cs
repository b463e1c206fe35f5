// Stand-in for the UI control library's editors (DevExpress.XtraEditors): forms, user control,
// message box, button, label, group, and the value editors, each a small working replacement
// built on the nearest Windows Forms control and holding its value in EditValue.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum WaitAnimationOptions { Default, Indicator }

    public enum LabelAutoSizeMode { Default, Vertical }

    /// <summary>The form's icon settings; setting Icon sets the form's icon.</summary>
    public class BaseFormIconOptions
    {
        readonly Form form;
        internal BaseFormIconOptions(Form form) { this.form = form; }
        public Icon Icon
        {
            get { return form.Icon; }
            set { form.Icon = value; }
        }
    }

    public class XtraForm : Form
    {
        public XtraForm() { IconOptions = new BaseFormIconOptions(this); }
        public BaseFormIconOptions IconOptions { get; }
    }

    public class XtraUserControl : UserControl { }

    /// <summary>Shows the standard message box.</summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }

    public class SimpleButton : Button { }

    public class LabelControl : Label
    {
        public LabelAutoSizeMode AutoSizeMode { get; set; }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A text box whose EditValue keeps the object given to it and shows it as text;
    /// what the user types becomes the EditValue.</summary>
    public class TextEdit : TextBox
    {
        object editValue;
        bool showingValue;

        public TextEdit() { Properties = CreateProperties(); }

        protected virtual RepositoryItemTextEdit CreateProperties() { return new RepositoryItemTextEdit(); }

        public RepositoryItemTextEdit Properties { get; }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                editValue = value;
                showingValue = true;
                try { Text = value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture); }
                finally { showingValue = false; }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!showingValue)
                editValue = Text;
            base.OnTextChanged(e);
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            AcceptsReturn = true;
            Height = 80;
            ScrollBars = ScrollBars.Vertical;
        }

        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemMemoEdit(); }

        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
    }

    /// <summary>Shows a time span as text; TimeSpan and EditValue hold the same value.</summary>
    public class TimeSpanEdit : TextEdit
    {
        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemTimeSpanEdit(); }

        public new RepositoryItemTimeSpanEdit Properties { get { return (RepositoryItemTimeSpanEdit)base.Properties; } }

        public TimeSpan TimeSpan
        {
            get { return EditValue is TimeSpan span ? span : TimeSpan.Zero; }
            set { EditValue = value; }
        }
    }

    /// <summary>A combo box whose items are Properties.Items; a change of selection also raises
    /// Properties.SelectedIndexChanged with this editor as sender. EditValue is the selected item,
    /// or the text when no item is selected.</summary>
    public class ComboBoxEdit : ComboBox
    {
        RepositoryItemComboBox properties;

        public ComboBoxEdit() : this(new RepositoryItemComboBox()) { }

        internal ComboBoxEdit(RepositoryItemComboBox properties)
        {
            this.properties = properties;
            properties.Items.Changed += (s, e) => LoadItems();
            LoadItems();
        }

        public RepositoryItemComboBox Properties { get { return properties; } }

        void LoadItems()
        {
            Items.Clear();
            foreach (object item in properties.Items)
                Items.Add(item);
        }

        public object EditValue
        {
            get { return SelectedIndex >= 0 ? SelectedItem : (Text.Length == 0 ? null : Text); }
            set
            {
                int index = value == null ? -1 : Items.IndexOf(value);
                SelectedIndex = index;
                if (index < 0)
                    Text = value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            properties.RaiseSelectedIndexChanged(this, e);
        }
    }

    /// <summary>A combo box for several values; EditValue is its text, the values separated by
    /// commas.</summary>
    public class CheckedComboBoxEdit : ComboBox
    {
        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture); }
        }
    }

    /// <summary>A check box; EditValue is Checked.</summary>
    public class CheckEdit : CheckBox
    {
        public object EditValue
        {
            get { return Checked; }
            set { Checked = value != null && !(value is DBNull) && Convert.ToBoolean(value, CultureInfo.InvariantCulture); }
        }
    }

    /// <summary>A number box; EditValue is its decimal Value.</summary>
    public class SpinEdit : NumericUpDown
    {
        public SpinEdit()
        {
            Minimum = -1000000000m;
            Maximum = 1000000000m;
            DecimalPlaces = 2;
        }

        public object EditValue
        {
            get { return Value; }
            set { Value = value == null || value is DBNull ? 0m : Convert.ToDecimal(value, CultureInfo.CurrentCulture); }
        }
    }

    /// <summary>A date picker; EditValue is the date given or picked, or null when none is.</summary>
    public class DateEdit : DateTimePicker
    {
        object editValue;
        bool showingValue;

        public object EditValue
        {
            get { return editValue; }
            set
            {
                editValue = value == null || value is DBNull ? null : (object)Convert.ToDateTime(value, CultureInfo.CurrentCulture);
                if (editValue is DateTime date && date >= MinDate && date <= MaxDate)
                {
                    showingValue = true;
                    try { Value = date; }
                    finally { showingValue = false; }
                }
            }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            if (!showingValue)
                editValue = Value;
            base.OnValueChanged(eventargs);
        }
    }

    /// <summary>A time picker; EditValue as DateEdit's.</summary>
    public class TimeEdit : DateEdit
    {
        public TimeEdit()
        {
            Format = DateTimePickerFormat.Time;
            ShowUpDown = true;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Combo }

    public enum ShowDropDown { Default, Never }

    public enum TextEditStyles { Standard, HideTextEditor }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton button in buttons)
                Add(button);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>An editor's settings, shared by an editor or a grid column.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocused { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items)
                Add(item);
        }
    }

    public class MaskSettings
    {
        public void Set(string name, string value) { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public MaskSettings MaskSettings { get; } = new MaskSettings();
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit { }

    public class RepositoryItemTimeSpanEdit : RepositoryItemTextEdit
    {
        public DefaultBoolean AllowDropDownWhenReadOnly { get; set; }
        public bool AllowEditDays { get; set; } = true;
        public bool AllowEditHours { get; set; } = true;
        public bool AllowEditMinutes { get; set; } = true;
        public bool AllowEditSeconds { get; set; } = true;
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public ShowDropDown ShowDropDown { get; set; }
        public bool SuppressMouseEventOnOuterMouseClick { get; set; }
        public TextEditStyles TextEditStyle { get; set; }
    }

    /// <summary>The items of a combo box; Changed tells the editors that show them.</summary>
    public class ComboBoxItemCollection : Collection<object>
    {
        internal event EventHandler Changed;

        public void AddRange(object[] items)
        {
            foreach (object item in items)
                base.InsertItem(Count, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void InsertItem(int index, object item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void SetItem(int index, object item) { base.SetItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class RepositoryItemComboBox : RepositoryItemTextEdit
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();

        /// <summary>Raised by an editor that shows these settings, with the editor as sender.</summary>
        public event EventHandler SelectedIndexChanged;

        internal void RaiseSelectedIndexChanged(object editor, EventArgs e)
        {
            SelectedIndexChanged?.Invoke(editor, e);
        }
    }
}

namespace DevExpress.XtraEditors.Container
{
    /// <summary>A control that holds editors' settings (the grid is one).</summary>
    public class EditorContainer : Control
    {
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
    }
}
