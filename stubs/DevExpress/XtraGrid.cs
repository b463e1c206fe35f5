// Stand-in for the UI control library's grid (DevExpress.XtraGrid): a grid control that shows
// its main view in a DataGridView, and a grid view that reads its rows and cells from the data
// source (any list, binding source or table), keeps the focused row, raises RowStyle,
// RowCellStyle and DoubleClick, gives hit info, and exports its rows to .xlsx (ClosedXML).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    /// <summary>Shows its MainView's rows and columns in a DataGridView bound to DataSource.
    /// Clicks, double-clicks and keys on the rows reach this control and its view.</summary>
    public class GridControl : EditorContainer, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;

        internal readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AutoGenerateColumns = false,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            ReadOnly = true,
            RowHeadersVisible = false,
        };
        BaseView mainView;
        object dataSource;
        int updateCount;

        public GridControl()
        {
            Controls.Add(Grid);
            Grid.Click += (s, e) => OnClick(e);
            Grid.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            Grid.DoubleClick += (s, e) => (mainView as GridView)?.RaiseDoubleClick(e);
            Grid.CurrentCellChanged += (s, e) => (mainView as GridView)?.OnCurrentCellChanged();
            Grid.CellFormatting += (s, e) => (mainView as GridView)?.OnCellFormatting(e);
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null)
                    value.GridControl = this;
            }
        }

        /// <summary>
        /// This is always the main view in this stub. In the library it is whichever view holds
        /// focus, which can be a detail view.
        /// </summary>
        public BaseView FocusedView { get { return mainView; } }

        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                (mainView as ColumnView)?.OnDataSourceChanged();
                RefreshGrid();
            }
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip; }
            set { base.ContextMenuStrip = value; Grid.ContextMenuStrip = value; }
        }

        public void BeginUpdate() { updateCount++; }

        public void EndUpdate()
        {
            if (updateCount > 0)
                updateCount--;
            RefreshGrid();
        }

        public void BeginInit() { }

        public void EndInit() { RefreshGrid(); }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            RefreshGrid();
        }

        internal void ShowFocusedRow(int rowHandle)
        {
            if (rowHandle >= 0 && rowHandle < Grid.Rows.Count && Grid.Columns.Count > 0 && Grid.CurrentCell?.RowIndex != rowHandle)
                Grid.CurrentCell = Grid.Rows[rowHandle].Cells[0];
        }

        internal void RefreshGrid()
        {
            if (updateCount == 0)
                (mainView as GridView)?.ShowIn(Grid);
        }
    }
}

namespace DevExpress.XtraGrid.Repository
{
    public class ViewRepositoryCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views)
        {
            foreach (BaseView view in views)
                Add(view);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        int width = 75;
        bool visible;
        internal DataGridViewColumn Shown;

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// UnboundType and ColumnEdit are only stored. ShowIn always makes a check-box column for a
        /// bool field and a text-box column otherwise, instead of the column's repository editor.
        /// Cells are read through the field's property, so an unbound column with no matching field
        /// stays empty. The library fills such a column through its unbound-data event.
        /// </summary>
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public ColumnView View { get; internal set; }
        public int VisibleIndex { get; set; } = -1;

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (value && VisibleIndex < 0)
                    VisibleIndex = View == null ? 0 : View.Columns.Select(c => c.VisibleIndex).DefaultIfEmpty(-1).Max() + 1;
            }
        }

        public int Width
        {
            get { return Shown != null ? Shown.Width : width; }
            set
            {
                width = value;
                if (Shown != null)
                    Shown.Width = value;
            }
        }

        internal string GetCaption() { return string.IsNullOrEmpty(Caption) ? FieldName : Caption; }

        /// <summary>The width that fits the caption and every row's display text.</summary>
        public int GetBestWidth()
        {
            Font font = View?.GridControl?.Font ?? Control.DefaultFont;
            int best = TextRenderer.MeasureText(GetCaption() ?? "", font).Width;
            GridView view = View as GridView;
            for (int row = 0; view != null && row < view.RowCount; row++)
                best = Math.Max(best, TextRenderer.MeasureText(view.GetRowCellDisplayText(row, this), font).Width);
            return best + 12;
        }
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        readonly List<GridColumn> columns = new List<GridColumn>();
        readonly ColumnView view;

        internal GridColumnCollection(ColumnView view) { this.view = view; }

        public int Count { get { return columns.Count; } }

        public GridColumn this[int index] { get { return columns[index]; } }

        /// <summary>The column of that field name, or null.</summary>
        public GridColumn this[string fieldName] { get { return columns.FirstOrDefault(c => c.FieldName == fieldName); } }

        public GridColumn Add(GridColumn column)
        {
            columns.Add(column);
            column.View = view;
            if (column.Visible && column.VisibleIndex < 0)
                column.Visible = true;
            return column;
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns)
                Add(column);
        }

        public void Clear() { columns.Clear(); }

        public IEnumerator<GridColumn> GetEnumerator() { return columns.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ColumnViewOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public DefaultBoolean AllowPixelScrolling { get; set; }
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    /// <summary>A view of columns over the grid's data source.</summary>
    public class ColumnView : BaseView
    {
        public ColumnView() { Columns = new GridColumnCollection(this); }

        public GridColumnCollection Columns { get; }
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        int focusedRowHandle = GridControl.InvalidRowHandle;

        /// <summary>The focused row; setting it also moves the grid's current row there.</summary>
        public int FocusedRowHandle
        {
            get { return focusedRowHandle; }
            set
            {
                focusedRowHandle = value;
                GridControl?.ShowFocusedRow(value);
            }
        }

        internal IList List { get { return GridControl?.DataSource == null ? null : ListBindingHelper.GetList(GridControl.DataSource) as IList; } }

        internal PropertyDescriptorCollection Properties
        {
            get { return GridControl?.DataSource == null ? PropertyDescriptorCollection.Empty : ListBindingHelper.GetListItemProperties(GridControl.DataSource); }
        }

        /// <summary>With no columns yet, a column is made for each field of the new source.</summary>
        internal void OnDataSourceChanged()
        {
            if (Columns.Count == 0)
            {
                foreach (PropertyDescriptor property in Properties)
                    Columns.Add(new GridColumn { FieldName = property.Name, Caption = property.DisplayName, Name = "col" + property.Name, Visible = true });
            }
            focusedRowHandle = RowCount > 0 ? 0 : GridControl.InvalidRowHandle;
        }

        public int RowCount { get { return List?.Count ?? 0; } }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < RowCount ? List[rowHandle] : null;
        }

        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return column == null ? null : GetRowCellValue(rowHandle, column.FieldName);
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            object row = GetRow(rowHandle);
            PropertyDescriptor property = fieldName == null ? null : Properties.Find(fieldName, false);
            return row == null || property == null ? null : property.GetValue(row);
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            return column == null ? "" : GetRowCellDisplayText(rowHandle, column.FieldName);
        }

        public string GetRowCellDisplayText(int rowHandle, string fieldName)
        {
            object value = GetRowCellValue(rowHandle, fieldName);
            return value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        public void DeleteRow(int rowHandle)
        {
            if (rowHandle < 0 || rowHandle >= RowCount)
                return;
            List.RemoveAt(rowHandle);
            if (FocusedRowHandle >= RowCount)
                FocusedRowHandle = RowCount - 1 >= 0 ? RowCount - 1 : GridControl.InvalidRowHandle;
            if (!(List is IBindingList))
                GridControl?.RefreshGrid();
        }

        internal List<GridColumn> VisibleColumns()
        {
            return Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        }

        /// <summary>Writes the visible columns' captions and every row's values to a workbook.</summary>
        public void ExportToXlsx(string filePath)
        {
            List<GridColumn> columns = VisibleColumns();
            using (XLWorkbook book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.Worksheets.Add("Sheet1");
                for (int col = 0; col < columns.Count; col++)
                    sheet.Cell(1, col + 1).Value = columns[col].GetCaption();
                for (int row = 0; row < RowCount; row++)
                {
                    for (int col = 0; col < columns.Count; col++)
                    {
                        object value = GetRowCellValue(row, columns[col]);
                        bool typed = value is DateTime || value is bool || (value is IConvertible && !(value is string) && !(value is Enum) && !(value is char));
                        sheet.Cell(row + 2, col + 1).Value = typed ? XLCellValue.FromObject(value) : GetRowCellDisplayText(row, columns[col]);
                    }
                }
                book.SaveAs(filePath);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum NewItemRowPosition { None, Top, Bottom }

    public class GridOptionsView
    {
        /// <summary>
        /// These options are only stored. ShowGroupPanel and ShowIndicator default to true as in
        /// the library, yet no group panel is ever shown and the DataGridView's row headers stay
        /// hidden. Only NewItemRowPosition is read, by ShowIn.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public WaitAnimationOptions WaitAnimationOptions { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
    }

    /// <summary>
    /// The detail, find, layout and navigation options are never read. No detail view, find panel
    /// or layout storing exists here, whatever these are set to.
    /// </summary>
    public class GridOptionsDetail { public bool EnableMasterViewMode { get; set; } = true; }

    public class GridOptionsFind { public bool AlwaysVisible { get; set; } }

    public class GridOptionsLayout { public bool StoreAllOptions { get; set; } }

    public class GridOptionsNavigation { public bool AutoFocusNewRow { get; set; } }

    public class GridOptionsSelection
    {
        /// <summary>
        /// Only MultiSelect reaches the DataGridView. EnableAppearanceFocusedCell and
        /// UseIndicatorForSelection are never read.
        /// </summary>
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool MultiSelect { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Appearance = appearance;
        }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
    }

    /// <summary>The grid's view: rows and columns shown in the grid control; each cell's style
    /// comes from RowStyle then RowCellStyle; a new-item row is shown when the view is editable
    /// and NewItemRowPosition is set.</summary>
    public class GridView : ColumnView
    {
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsLayout OptionsLayout { get; } = new GridOptionsLayout();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();

        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event EventHandler DoubleClick;

        internal void RaiseDoubleClick(EventArgs e) { DoubleClick?.Invoke(this, e); }

        /// <summary>What lies at a point of the grid control.</summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            GridHitInfo info = new GridHitInfo { HitPoint = point, RowHandle = GridControl.InvalidRowHandle };
            if (GridControl == null)
                return info;
            DataGridView.HitTestInfo hit = GridControl.Grid.HitTest(point.X, point.Y);
            if (hit.RowIndex >= 0 && hit.RowIndex < RowCount)
            {
                info.RowHandle = hit.RowIndex;
                info.InRow = true;
                info.InRowCell = hit.Type == DataGridViewHitTestType.Cell;
                info.Column = hit.ColumnIndex >= 0 ? GridControl.Grid.Columns[hit.ColumnIndex].Tag as GridColumn : null;
            }
            return info;
        }

        internal void ShowIn(DataGridView grid)
        {
            bool editable = OptionsBehavior.Editable && !OptionsBehavior.ReadOnly;
            grid.DataSource = null;
            grid.Columns.Clear();
            PropertyDescriptorCollection properties = Properties;
            foreach (GridColumn column in VisibleColumns())
            {
                PropertyDescriptor property = column.FieldName == null ? null : properties.Find(column.FieldName, false);
                DataGridViewColumn shown = property != null && property.PropertyType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                shown.DataPropertyName = column.FieldName;
                shown.HeaderText = column.GetCaption();
                shown.Name = column.Name ?? column.FieldName;
                shown.Width = column.Width;
                shown.Tag = column;
                column.Shown = shown;
                grid.Columns.Add(shown);
            }
            grid.ReadOnly = !editable;
            grid.AllowUserToAddRows = editable && OptionsView.NewItemRowPosition != NewItemRowPosition.None && OptionsBehavior.AllowAddRows != DefaultBoolean.False;
            grid.SelectionMode = editable ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            grid.MultiSelect = OptionsSelection.MultiSelect;
            if (GridControl.DataSource != null)
                grid.DataSource = GridControl.DataSource;
            GridControl.ShowFocusedRow(FocusedRowHandle);
        }

        internal void OnCurrentCellChanged()
        {
            // Only the user's moves count: binding also sets the current cell, and must not move
            // the focus set by code.
            DataGridViewCell cell = GridControl.Grid.CurrentCell;
            if (cell != null && GridControl.Grid.ContainsFocus && cell.RowIndex < RowCount)
                FocusedRowHandle = cell.RowIndex;
        }

        /// <summary>
        /// This runs for every cell each time the DataGridView formats it. RowStyle is raised again
        /// per cell with a fresh appearance, which RowCellStyle then receives, so a RowCellStyle
        /// handler sees and can override what RowStyle set.
        /// </summary>
        internal void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= RowCount || e.ColumnIndex < 0)
                return;
            AppearanceObject appearance = new AppearanceObject();
            RowStyle?.Invoke(this, new RowStyleEventArgs(e.RowIndex, appearance));
            RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(e.RowIndex, GridControl.Grid.Columns[e.ColumnIndex].Tag as GridColumn, appearance));
            // Only BackColor and ForeColor are carried over. A font or other appearance setting
            // made by the handlers is dropped, whereas the library draws the cell with the whole
            // appearance.
            if (!appearance.BackColor.IsEmpty)
                e.CellStyle.BackColor = appearance.BackColor;
            if (!appearance.ForeColor.IsEmpty)
                e.CellStyle.ForeColor = appearance.ForeColor;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public Point HitPoint { get; internal set; }
        public bool InRow { get; internal set; }
        public bool InRowCell { get; internal set; }
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
    }
}
