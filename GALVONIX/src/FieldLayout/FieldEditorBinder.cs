/*
 * Builds a table of string columns and sets up DevExpress layout items that show custom-entity
 * records, with every fixed name, caption and tag looked up from resource text by numeric id.
 * BuildColumnTable pairs resource texts as column names and captions, and TagLayoutItems finds
 * layout items by name and tags them. ApplyFieldEditorType handles a layout's FieldRetrieving
 * event: it gives a few fixed field names their own controls, and picks an editor for other fields
 * from the field's Act data type and pick list. ApplyServiceLayout adds one data column per field,
 * has the layout create items for them, then tags each item, fills pick list combo boxes and loads
 * the record's values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;

using GALVONIX.Controls;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace FieldLayout
{
    internal static class FieldEditorBinder
    {
        /// <summary>
        /// Returns a new table of sixteen string columns, each named by the first resource id and
        /// captioned by the second, with several columns using one id for both. Names are resolved
        /// at run time, so two ids that resolve to the same text would make Columns.Add throw a
        /// DuplicateNameException.
        /// </summary>
        public static DataTable BuildColumnTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add(CreateColumn(GetResourceText(48306), GetResourceText(14924), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(11310), GetResourceText(48336), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(7632), GetResourceText(7632), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(15014), GetResourceText(15014), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(15046), GetResourceText(48362), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(11376), GetResourceText(48402), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(11140), GetResourceText(11140), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(11392), GetResourceText(48432), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(11360), GetResourceText(11360), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(11340), GetResourceText(11340), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(15088), GetResourceText(15088), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(48466), GetResourceText(48490), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(15108), GetResourceText(15124), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(48512), GetResourceText(47646), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(48550), GetResourceText(14892), typeof(string)));
            table.Columns.Add(CreateColumn(GetResourceText(48582), GetResourceText(48610), typeof(string)));
            return table;
        }

        public static void TagLayoutItems(object layout)
        {
            // The casts expect a LayoutControl whose Items can be read as BaseLayoutItems, and
            // throw InvalidCastException otherwise. A tag need not match the searched text: the
            // item found by 49474 is tagged with 11310's text. If two searches hit one item, the
            // later line's tag wins.
            IEnumerable<BaseLayoutItem> items = (IEnumerable<BaseLayoutItem>)((LayoutControl)layout).Items;
            // Each item is found by substring, so the first item in Items order whose name
            // contains the text gets the tag. A text that matches no item tags nothing.
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(48306)))?.Tag = GetResourceText(14924);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(49474)))?.Tag = GetResourceText(11310);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(49502)))?.Tag = GetResourceText(7632);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(49528)))?.Tag = GetResourceText(15014);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(49558)))?.Tag = GetResourceText(15046);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(11376)))?.Tag = GetResourceText(11376);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(11140)))?.Tag = GetResourceText(11140);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(49598)))?.Tag = GetResourceText(11392);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(11360)))?.Tag = GetResourceText(11360);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(11340)))?.Tag = GetResourceText(11340);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(15088)))?.Tag = GetResourceText(15088);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(48466)))?.Tag = GetResourceText(48466);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(49634)))?.Tag = GetResourceText(15108);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(48550)))?.Tag = GetResourceText(14892);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(48582)))?.Tag = GetResourceText(14862);
            items.FirstOrDefault(x => x.Name.Contains(GetResourceText(48512)))?.Tag = GetResourceText(15140);
        }

        /// <summary>
        /// Lays out one more item for each field of the ticket table, with the editor that
        /// FieldRetrieving picks for it, tagged with the field's display name and holding the
        /// ticket's value; a pick list field's combo box offers the pick list's items.
        /// </summary>
        internal static void ApplyServiceLayout(ActFramework framework, DataLayoutControl layout, CustomEntityDescriptor table, CustomSubEntity record, CustomEntityFieldDescriptor[] fields)
        {
            DataTable ticket = new DataTable();
            foreach (CustomEntityFieldDescriptor field in fields)
                ticket.Columns.Add(field.DisplayName);
            // Count is read before RetrieveFields, so first is where the new items start. The loop
            // assumes one appended LayoutControlItem per column, in column order. For example,
            // with 4 existing items and 3 fields it reads items 4, 5 and 6. No fields means no
            // items are read.
            int first = layout.Items.Count;
            layout.DataSource = ticket;
            layout.RetrieveFields();
            FieldDescriptor[] schema = framework.Fields.GetFields(table).Cast<FieldDescriptor>().ToArray();
            for (int i = 0; i < fields.Length; i++)
            {
                LayoutControlItem item = (LayoutControlItem)layout.Items[first + i];
                item.Tag = fields[i].DisplayName;
                // Only a field with a single-select pick list gets a combo box (ApplyFieldEditorType).
                if (item.Control is ComboBoxEdit combo)
                {
                    // The match of schema name to display name is exact and case-sensitive, and
                    // First throws InvalidOperationException when nothing matches. The cast
                    // expects a PickListAttribute under FieldProperty.PickList, which is present
                    // when the combo box came from the pick list branch of ApplyFieldEditorType.
                    PickListAttribute pickList = (PickListAttribute)schema.First(x => x.Name == fields[i].DisplayName).Attributes[FieldProperty.PickList];
                    // The pick list items' values are appended to whatever the combo box already
                    // holds.
                    combo.Properties.Items.AddRange(framework.PickLists.GetPickList(pickList.PickListID).Items.Select(x => x.Value).ToArray());
                }
                // EditValue is set through reflection, so the custom controls work as well as the
                // stock editors. A control with no public EditValue makes GetProperty return null,
                // and the call then throws NullReferenceException.
                item.Control.GetType().GetProperty("EditValue").SetValue(item.Control, fields[i].GetValue(record));
            }
        }

        /// <summary>
        /// Arguments arrive as object and are cast where used: args to FieldRetrievingEventArgs,
        /// framework to ActFramework, fieldDescriptors to a ReadOnlyCollectionBase of
        /// FieldDescriptor and customFields to a sequence of CustomEntityFieldDescriptor.
        /// </summary>
        internal static void ApplyFieldEditorType(object sender, object args, object framework, object fieldDescriptors, object customFields)
        {
            FieldRetrievingEventArgs e = (FieldRetrievingEventArgs)args;
            // Lowercasing the name means the five fixed names below match in any casing, but only
            // if those resource texts are lowercase themselves. The first match returns at once
            // and skips the data type lookup.
            string fieldName = e.FieldName.ToLower();

            if (fieldName == GetResourceText(48862))
            {
                e.EditorType = typeof(StopwatchControl);
                e.Handled = true;
                return;
            }
            if (fieldName == GetResourceText(48886))
            {
                e.EditorType = typeof(TicketNotesControl);
                e.Handled = true;
                return;
            }
            if (fieldName == GetResourceText(48914))
            {
                e.EditorType = typeof(CustomerNotesControl);
                e.Handled = true;
                return;
            }
            if (fieldName == GetResourceText(48946))
            {
                e.EditorType = typeof(TicketNumberControl);
                e.Handled = true;
                return;
            }
            if (fieldName == GetResourceText(48976))
            {
                e.EditorType = typeof(ActivityControl);
                e.Handled = true;
                return;
            }

            // Both sides are lowercased, so this lookup ignores case. A name with no custom field
            // returns with Handled false, and the default editor stays.
            CustomEntityFieldDescriptor customField = ((IEnumerable<CustomEntityFieldDescriptor>)customFields)
                .FirstOrDefault(x => x.DisplayName.ToLower() == e.FieldName.ToLower());
            if (customField == null)
            {
                return;
            }

            FieldDescriptor fieldDescriptor = null;
            // This match is exact and case-sensitive, unlike the lookup above. If nothing matches,
            // fieldDescriptor stays null, which only affects the pick list branch.
            foreach (FieldDescriptor descriptor in (ReadOnlyCollectionBase)fieldDescriptors)
            {
                if (descriptor.Name == customField.DisplayName)
                {
                    fieldDescriptor = descriptor;
                    break;
                }
            }

            switch (customField.ACTFieldType)
            {
                // Each FieldDataType value picks an editor; any value not listed leaves
                // Handled false, and the layout's default editor is kept.
                case FieldDataType.YesNo:
                    e.EditorType = typeof(CheckEdit);
                    e.Handled = true;
                    break;
                case FieldDataType.Character:
                case FieldDataType.Email:
                case FieldDataType.Phone:
                case FieldDataType.Url:
                case (FieldDataType)6:
                case FieldDataType.Collection:
                    // Only fields that carry a pick list attribute get a custom editor here; plain
                    // text or numeric fields of these types, and fields without a descriptor, keep
                    // the default editor.
                    if (fieldDescriptor != null && fieldDescriptor.Attributes.Contains(FieldProperty.PickList))
                    {
                        PickListAttribute pickListAttribute = (PickListAttribute)fieldDescriptor.Attributes[FieldProperty.PickList];
                        // An empty pick list id leaves Handled false. Otherwise a multi-select
                        // list keeps CheckedComboBoxEdit, and a single-select list is switched to
                        // ComboBoxEdit before Handled is set. ApplyServiceLayout fills only the
                        // ComboBoxEdit with items.
                        if (pickListAttribute.PickListID != Guid.Empty)
                        {
                            e.EditorType = typeof(CheckedComboBoxEdit);
                            ((ActFramework)framework).PickLists.GetPickList(pickListAttribute.PickListID);
                            if (!pickListAttribute.IsMultiSelect)
                            {
                                e.EditorType = typeof(ComboBoxEdit);
                            }
                            e.Handled = true;
                        }
                    }
                    break;
                case FieldDataType.Memo:
                    e.EditorType = typeof(MemoEdit);
                    e.Handled = true;
                    break;
                case FieldDataType.Number:
                case FieldDataType.Currency:
                case FieldDataType.Decimal:
                    e.EditorType = typeof(SpinEdit);
                    e.Handled = true;
                    break;
                case FieldDataType.Date:
                case FieldDataType.DateTime:
                case FieldDataType.MonthDay:
                    e.EditorType = typeof(DateEdit);
                    e.Handled = true;
                    break;
                case FieldDataType.Time:
                    e.EditorType = typeof(TimeEdit);
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Every fixed name, caption, tag and prefix in this class is fetched through this lookup
        /// by id.
        /// </summary>
        internal static string GetResourceText(int id)
        {
            return (string)Resources2.ResourceStrings.gbj(id);
        }

        /// <summary>
        /// Lets a column's caption differ from its name while keeping the given data type.
        /// </summary>
        private static DataColumn CreateColumn(string name, string caption, Type type)
        {
            DataColumn column = new DataColumn();
            column.DataType = type;
            column.ColumnName = name;
            column.Caption = caption;
            return column;
        }

        /// <summary>
        /// The cast expects a string or null. Null or empty text gives "". Text that begins with
        /// the resource prefix loses its first seven characters, so a ten-character value keeps its
        /// last three. Any other text is returned unchanged.
        /// </summary>
        private static string GetDisplayText(object value)
        {
            string text = (string)value;
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            if (!text.StartsWith(GetResourceText(48642)))
            {
                return text;
            }
            return text.Substring(7, text.Length - 7);
        }

        /// <summary>
        /// Null becomes an empty string; anything else uses its own ToString.
        /// </summary>
        private static string ToText(object value)
        {
            if (value != null)
            {
                return value.ToString();
            }
            return "";
        }

        /// <summary>
        /// Opens the sender TextEdit's trimmed text with Process.Start, and empty text does
        /// nothing. After lowercasing, text that starts with either resource prefix is passed as it
        /// is. Any other text gets the first prefix put in front. Exceptions from starting the
        /// process are caught and ignored.
        /// </summary>
        private static void OpenLink(object sender, EventArgs e)
        {
            TextEdit textEdit = sender as TextEdit;
            string link = textEdit.Text.Trim();
            if (string.IsNullOrEmpty(link))
            {
                return;
            }

            try
            {
                if (link.ToLower().StartsWith(GetResourceText(48824)) || link.ToLower().StartsWith(GetResourceText(48842)))
                {
                    Process.Start(link);
                }
                else
                {
                    Process.Start(GetResourceText(48824) + link);
                }
            }
            catch
            {
            }
        }
    }
}
