/*
 * Static helpers on AdminSettingsForm that each take their target as a plain object, cast it to
 * one WinForms, DevExpress or application type, and then do a single property read or write, event
 * subscription or method call. Because the arguments are untyped, passing the wrong type only
 * fails at run time, with an InvalidCastException. A null target fails with a
 * NullReferenceException when the member is accessed. The layout and initialization helpers come
 * in pairs that bracket a batch of property writes: SuspendControlLayout or SuspendFormLayout and
 * BeginControlInit go before the writes, and EndControlInit and ResumeControlLayout or
 * ResumeFormLayout go after them, so each control lays itself out and finishes initializing once
 * rather than after every write. No helper keeps state of its own, and everything it changes lives
 * on the objects passed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Compression;
using DevExpress.XtraEditors;
using System.Data.OleDb;
using DevExpress.XtraBars;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Services;
using GALVONIX.Forms;
using GALVONIX.GlobalConfig;
using System.Linq.Expressions;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using System.Runtime.InteropServices.ComTypes;
using Act.Framework.Teams;
using Newtonsoft.Json;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors.Repository;
using Act.Framework.Security;
using DevExpress.XtraBars.Ribbon;
using Act.UI;
using Button = System.Windows.Forms.Button;

namespace GALVONIX
{
    public partial class AdminSettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// A null template is stored as null, but a value that is not a string throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetTemplate(object form, object template)
        {
            ((TemplateEditForm)form).Template = (string)template;
        }

        /// <summary>
        /// The string comes back typed as object, so callers must cast it back before using it as
        /// text.
        /// </summary>
        internal static object GetTemplate(object form)
        {
            return ((TemplateEditForm)form).Template;
        }

        /// <summary>
        /// Calls the resource accessor every time and returns its result unchanged, so nothing is
        /// cached here.
        /// </summary>
        internal static object GetDefaultConfig()
        {
            return global::Resources.AppInfo.GetStringValue41();
        }

        /// <summary>
        /// Stores the data on FormSettings.TemplateData and follows the same cast rules as
        /// SetTemplate.
        /// </summary>
        internal static void SetTemplateData(object settings, object data)
        {
            ((FormSettings)settings).TemplateData = (string)data;
        }

        /// <summary>
        /// Converts a RuntimeTypeHandle back into its Type object, the reverse of reading
        /// Type.TypeHandle.
        /// </summary>
        internal static System.Type ResolveType(System.RuntimeTypeHandle handle)
        {
            return System.Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Each suspension must be matched by ResumeControlLayout, because WinForms counts nested
        /// suspensions and only lays the control out again when the count returns to zero.
        /// </summary>
        internal static void SuspendControlLayout(object control)
        {
            ((System.Windows.Forms.Control)control).SuspendLayout();
        }

        /// <summary>
        /// The component must implement ISupportInitialize or the cast throws, and every
        /// BeginControlInit needs a matching EndControlInit or the component stays in
        /// initialization mode.
        /// </summary>
        internal static void BeginControlInit(object component)
        {
            ((ISupportInitialize)component).BeginInit();
        }

        /// <summary>
        /// Suspends layout like SuspendControlLayout, but the cast demands an XtraForm, so a plain
        /// control is rejected here.
        /// </summary>
        internal static void SuspendFormLayout(object form)
        {
            ((XtraForm)form).SuspendLayout();
        }

        /// <summary>
        /// Anchor decides which edges keep their distance to the parent when the parent resizes;
        /// for example, Top | Right keeps the control pinned to the top-right corner.
        /// </summary>
        internal static void SetAnchor(object control, AnchorStyles anchor)
        {
            ((System.Windows.Forms.Control)control).Anchor = anchor;
        }

        /// <summary>
        /// Returns the live ControlCollection rather than a copy, so passing the result to
        /// AddControl changes the parent directly.
        /// </summary>
        internal static object GetControls(object control)
        {
            return ((System.Windows.Forms.Control)control).Controls;
        }

        /// <summary>
        /// A control that already belongs to another parent is moved out of that parent's
        /// collection when it is added here.
        /// </summary>
        internal static void AddControl(object collection, object control)
        {
            ((System.Windows.Forms.Control.ControlCollection)collection).Add((System.Windows.Forms.Control)control);
        }

        /// <summary>
        /// The location is measured in pixels from the top-left corner of the parent's client area.
        /// </summary>
        internal static void SetLocation(object control, System.Drawing.Point location)
        {
            ((System.Windows.Forms.Control)control).Location = location;
        }

        internal static void SetControlName(object control, object name)
        {
            ((System.Windows.Forms.Control)control).Name = (string)name;
        }

        internal static void SetSize(object control, System.Drawing.Size size)
        {
            ((System.Windows.Forms.Control)control).Size = size;
        }

        /// <summary>
        /// Siblings receive focus in ascending TabIndex order when the user presses Tab.
        /// </summary>
        internal static void SetTabIndex(object control, int tabIndex)
        {
            ((System.Windows.Forms.Control)control).TabIndex = tabIndex;
        }

        /// <summary>
        /// With AutoScroll on, scroll bars appear once child controls reach beyond the client area.
        /// </summary>
        internal static void SetAutoScroll(object control, bool autoScroll)
        {
            ((ScrollableControl)control).AutoScroll = autoScroll;
        }

        /// <summary>
        /// Reads the system colour when called, so the result follows the user's current theme.
        /// </summary>
        internal static System.Drawing.Color GetControlColor()
        {
            return SystemColors.Control;
        }

        internal static void SetBackColor(object control, System.Drawing.Color color)
        {
            ((System.Windows.Forms.Control)control).BackColor = color;
        }

        internal static System.Drawing.Color GetControlTextColor()
        {
            return SystemColors.ControlText;
        }

        internal static void SetForeColor(object control, System.Drawing.Color color)
        {
            ((System.Windows.Forms.Control)control).ForeColor = color;
        }

        /// <summary>
        /// The cast demands a TabPage, so any other control throws here even though Location exists
        /// on every control.
        /// </summary>
        internal static void SetTabPageLocation(object tabPage, System.Drawing.Point location)
        {
            ((TabPage)tabPage).Location = location;
        }

        /// <summary>
        /// Padding is the space kept inside the control's bounds around its contents.
        /// </summary>
        internal static void SetPadding(object control, System.Windows.Forms.Padding padding)
        {
            ((System.Windows.Forms.Control)control).Padding = padding;
        }

        internal static void SetTabPageIndex(object tabPage, int tabIndex)
        {
            ((TabPage)tabPage).TabIndex = tabIndex;
        }

        internal static void SetGroupBoxTabStop(object groupBox, bool tabStop)
        {
            ((GroupBox)groupBox).TabStop = tabStop;
        }

        /// <summary>
        /// A nonzero character replaces every displayed character of the text, and '\0' shows the
        /// text unmasked.
        /// </summary>
        internal static void SetPasswordChar(object textBox, char passwordChar)
        {
            ((System.Windows.Forms.TextBox)textBox).PasswordChar = passwordChar;
        }

        internal static void SetAutoSize(object control, bool autoSize)
        {
            ((System.Windows.Forms.Control)control).AutoSize = autoSize;
        }

        /// <summary>
        /// DropDownList limits the box to choosing existing items, while DropDown also lets the
        /// user type free text.
        /// </summary>
        internal static void SetDropDownStyle(object comboBox, ComboBoxStyle style)
        {
            ((System.Windows.Forms.ComboBox)comboBox).DropDownStyle = style;
        }

        /// <summary>
        /// When formatting is enabled, the list applies its Format settings to each item before
        /// displaying it.
        /// </summary>
        internal static void SetFormattingEnabled(object listControl, bool enabled)
        {
            ((ListControl)listControl).FormattingEnabled = enabled;
        }

        /// <summary>
        /// When true, the button draws the themed background for the current visual style instead
        /// of its BackColor.
        /// </summary>
        internal static void SetUseVisualStyleBackColor(object button, bool useVisualStyle)
        {
            ((ButtonBase)button).UseVisualStyleBackColor = useVisualStyle;
        }

        /// <summary>
        /// Turning sorting on reorders the items alphabetically, and setting it on a data-bound
        /// combo box throws ArgumentException.
        /// </summary>
        internal static void SetSorted(object comboBox, bool sorted)
        {
            ((System.Windows.Forms.ComboBox)comboBox).Sorted = sorted;
        }

        /// <summary>
        /// Lowering Maximum below the current Minimum pulls Minimum down with it, and the current
        /// Value is clamped into the new range.
        /// </summary>
        internal static void SetMaximum(object numericUpDown, decimal maximum)
        {
            ((NumericUpDown)numericUpDown).Maximum = maximum;
        }

        /// <summary>
        /// A null handler leaves the subscriptions as they are, while each non-null call adds
        /// another subscription, so adding the same handler twice makes it run twice per click.
        /// </summary>
        internal static void AddClickHandler(object control, object handler)
        {
            ((System.Windows.Forms.Control)control).Click += (EventHandler)handler;
        }

        internal static void SetRadioButtonTabStop(object radioButton, bool tabStop)
        {
            ((RadioButton)radioButton).TabStop = tabStop;
        }

        /// <summary>
        /// Values outside 0 to 99 throw ArgumentOutOfRangeException; for example, 2 displays 1.5 as
        /// 1.50.
        /// </summary>
        internal static void SetDecimalPlaces(object numericUpDown, int decimalPlaces)
        {
            ((NumericUpDown)numericUpDown).DecimalPlaces = decimalPlaces;
        }

        /// <summary>
        /// The increment is the step used by the arrow keys and spin buttons, and a negative value
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal static void SetIncrement(object numericUpDown, decimal increment)
        {
            ((NumericUpDown)numericUpDown).Increment = increment;
        }

        /// <summary>
        /// Dock sizes the control against a parent edge, or against the whole remaining area with
        /// Fill, and overrides Anchor.
        /// </summary>
        internal static void SetDock(object control, DockStyle dock)
        {
            ((System.Windows.Forms.Control)control).Dock = dock;
        }

        /// <summary>
        /// MainView is the view the grid shows at its top level, and it should be one of the views
        /// linked to this grid through SetViewGridControl.
        /// </summary>
        internal static void SetMainView(object gridControl, object view)
        {
            ((DevExpress.XtraGrid.GridControl)gridControl).MainView = (DevExpress.XtraGrid.Views.Base.BaseView)view;
        }

        /// <summary>
        /// The menu manager supplies the menus that the editors hosted in this container display.
        /// </summary>
        internal static void SetMenuManager(object container, object menuManager)
        {
            ((DevExpress.XtraEditors.Container.EditorContainer)container).MenuManager = (DevExpress.Utils.Menu.IDXMenuManager)menuManager;
        }

        internal static object GetRepositoryItems(object container)
        {
            return ((DevExpress.XtraEditors.Container.EditorContainer)container).RepositoryItems;
        }

        /// <summary>
        /// Array covariance lets an array of a derived item type pass the cast, but an object[]
        /// holding the same items would throw.
        /// </summary>
        internal static void AddRepositoryItems(object collection, object items)
        {
            ((RepositoryItemCollection)collection).AddRange((RepositoryItem[])items);
        }

        /// <summary>
        /// Returns the grid's live view collection, which AddGridViews then fills.
        /// </summary>
        internal static object GetViewCollection(object gridControl)
        {
            return ((DevExpress.XtraGrid.GridControl)gridControl).ViewCollection;
        }

        /// <summary>
        /// Same covariance rule as AddRepositoryItems: the array must be typed as BaseView or a
        /// subclass of it.
        /// </summary>
        internal static void AddGridViews(object collection, object views)
        {
            ((DevExpress.XtraGrid.Repository.ViewRepositoryCollection)collection).AddRange((DevExpress.XtraGrid.Views.Base.BaseView[])views);
        }

        /// <summary>
        /// PreviewKeyDown fires before KeyDown, which lets a handler mark keys such as arrows or
        /// Tab as input keys before the control handles them.
        /// </summary>
        internal static void AddPreviewKeyDownHandler(object control, object handler)
        {
            ((System.Windows.Forms.Control)control).PreviewKeyDown += (PreviewKeyDownEventHandler)handler;
        }

        internal static object GetColumns(object view)
        {
            return ((DevExpress.XtraGrid.Views.Base.ColumnView)view).Columns;
        }

        /// <summary>
        /// The columns array must be typed as GridColumn or a subclass of it, otherwise the cast
        /// throws.
        /// </summary>
        internal static void AddGridColumns(object collection, object columns)
        {
            ((GridColumnCollection)collection).AddRange((GridColumn[])columns);
        }

        /// <summary>
        /// Links the view back to its grid; a view used as MainView or added to the view collection
        /// needs this link to display data.
        /// </summary>
        internal static void SetViewGridControl(object view, object gridControl)
        {
            ((DevExpress.XtraGrid.Views.Base.BaseView)view).GridControl = (DevExpress.XtraGrid.GridControl)gridControl;
        }

        internal static void SetViewName(object view, object name)
        {
            ((DevExpress.XtraGrid.Views.Base.BaseView)view).Name = (string)name;
        }

        /// <summary>
        /// DefaultBoolean.Default defers to the view's own setting, while True and False override
        /// it.
        /// </summary>
        internal static void SetAllowAddRows(object options, DevExpress.Utils.DefaultBoolean allow)
        {
            ((DevExpress.XtraGrid.Views.Base.ColumnViewOptionsBehavior)options).AllowAddRows = allow;
        }

        internal static void SetAllowDeleteRows(object options, DevExpress.Utils.DefaultBoolean allow)
        {
            ((DevExpress.XtraGrid.Views.Base.ColumnViewOptionsBehavior)options).AllowDeleteRows = allow;
        }

        /// <summary>
        /// Hiding the group panel removes the area where users drag column headers to group rows.
        /// </summary>
        internal static void SetShowGroupPanel(object options, bool show)
        {
            ((GridOptionsView)options).ShowGroupPanel = show;
        }

        internal static void SetColumnCaption(object column, object caption)
        {
            ((GridColumn)column).Caption = (string)caption;
        }

        internal static void SetColumnEdit(object column, object edit)
        {
            ((GridColumn)column).ColumnEdit = (RepositoryItem)edit;
        }

        /// <summary>
        /// The field name is matched by name against the fields of the grid's data source.
        /// </summary>
        internal static void SetColumnFieldName(object column, object fieldName)
        {
            ((GridColumn)column).FieldName = (string)fieldName;
        }

        internal static void SetGridColumnName(object column, object name)
        {
            ((GridColumn)column).Name = (string)name;
        }

        internal static void SetColumnVisible(object column, bool visible)
        {
            ((GridColumn)column).Visible = visible;
        }

        /// <summary>
        /// A visible index of -1 hides the column, and 0 places it leftmost among the visible
        /// columns.
        /// </summary>
        internal static void SetColumnVisibleIndex(object column, int visibleIndex)
        {
            ((GridColumn)column).VisibleIndex = visibleIndex;
        }

        /// <summary>
        /// With AutoHeight on, the editor sizes its height to fit its font and content.
        /// </summary>
        internal static void SetRepositoryAutoHeight(object item, bool autoHeight)
        {
            ((RepositoryItem)item).AutoHeight = autoHeight;
        }

        internal static void SetRepositoryName(object item, object name)
        {
            ((RepositoryItem)item).Name = (string)name;
        }

        internal static object GetExpandCollapseItem(object ribbon)
        {
            return ((RibbonControl)ribbon).ExpandCollapseItem;
        }

        /// <summary>
        /// Item ids identify bar items within the ribbon, so each id assigned here should be
        /// unique.
        /// </summary>
        internal static void SetBarItemId(object item, int id)
        {
            ((BarItem)item).Id = id;
        }

        internal static object GetRibbonItems(object ribbon)
        {
            return ((RibbonControl)ribbon).Items;
        }

        internal static object GetSearchEditItem(object ribbon)
        {
            return ((RibbonControl)ribbon).SearchEditItem;
        }

        internal static void AddBarItems(object items, object newItems)
        {
            ((BarItems)items).AddRange((BarItem[])newItems);
        }

        /// <summary>
        /// The ribbon generates ids for new items from MaxItemId, so it should stay above every id
        /// assigned through SetBarItemId.
        /// </summary>
        internal static void SetMaxItemId(object ribbon, int maxItemId)
        {
            ((RibbonControl)ribbon).MaxItemId = maxItemId;
        }

        internal static object GetOptionsPageCategories(object ribbon)
        {
            return ((RibbonControl)ribbon).OptionsPageCategories;
        }

        /// <summary>
        /// Controls whether page category captions are drawn above their pages.
        /// </summary>
        internal static void SetShowCaptions(object options, bool show)
        {
            ((RibbonPageCategoryOptions)options).ShowCaptions = show;
        }

        internal static void SetRibbonStyle(object ribbon, RibbonControlStyle style)
        {
            ((RibbonControl)ribbon).RibbonStyle = style;
        }

        /// <summary>
        /// DefaultBoolean.Default lets the ribbon style decide, and the same holds for the other
        /// show-button setters below.
        /// </summary>
        internal static void SetShowApplicationButton(object ribbon, DevExpress.Utils.DefaultBoolean show)
        {
            ((RibbonControl)ribbon).ShowApplicationButton = show;
        }

        internal static void SetShowDisplayOptionsMenuButton(object ribbon, DevExpress.Utils.DefaultBoolean show)
        {
            ((RibbonControl)ribbon).ShowDisplayOptionsMenuButton = show;
        }

        internal static void SetShowExpandCollapseButton(object ribbon, DevExpress.Utils.DefaultBoolean show)
        {
            ((RibbonControl)ribbon).ShowExpandCollapseButton = show;
        }

        internal static void SetShowPageHeadersMode(object ribbon, ShowPageHeadersMode mode)
        {
            ((RibbonControl)ribbon).ShowPageHeadersMode = mode;
        }

        internal static void SetShowQatLocationSelector(object ribbon, bool show)
        {
            ((RibbonControl)ribbon).ShowQatLocationSelector = show;
        }

        internal static void SetShowToolbarCustomizeItem(object ribbon, bool show)
        {
            ((RibbonControl)ribbon).ShowToolbarCustomizeItem = show;
        }

        internal static object GetToolbar(object ribbon)
        {
            return ((RibbonControl)ribbon).Toolbar;
        }

        /// <summary>
        /// The cast demands the quick access toolbar object returned by GetToolbar.
        /// </summary>
        internal static void SetShowCustomizeItem(object toolbar, bool show)
        {
            ((RibbonQuickAccessToolbar)toolbar).ShowCustomizeItem = show;
        }

        /// <summary>
        /// The label's auto-size mode decides whether the label grows horizontally, vertically or
        /// not at all to fit its text.
        /// </summary>
        internal static void SetLabelAutoSizeMode(object label, LabelAutoSizeMode mode)
        {
            ((LabelControl)label).AutoSizeMode = mode;
        }

        /// <summary>
        /// A read-only text box still lets the user select and copy its text.
        /// </summary>
        internal static void SetReadOnly(object textBox, bool readOnly)
        {
            ((TextBoxBase)textBox).ReadOnly = readOnly;
        }

        /// <summary>
        /// Returns the resource accessor's result typed as object, for use with SetImage.
        /// </summary>
        internal static object GetDefaultSource()
        {
            return global::Resources.AppInfo.GetBitmapImage1();
        }

        /// <summary>
        /// The object must be a System.Drawing.Image or the cast throws InvalidCastException.
        /// </summary>
        internal static void SetImage(object pictureBox, object image)
        {
            ((PictureBox)pictureBox).Image = (System.Drawing.Image)image;
        }

        internal static void SetPictureTabIndex(object pictureBox, int tabIndex)
        {
            ((PictureBox)pictureBox).TabIndex = tabIndex;
        }

        internal static void SetPictureTabStop(object pictureBox, bool tabStop)
        {
            ((PictureBox)pictureBox).TabStop = tabStop;
        }

        /// <summary>
        /// The dimensions record the DPI or font size the layout was designed at; for example, a
        /// design value of 96 DPI running at 144 DPI scales every child by 1.5.
        /// </summary>
        internal static void SetAutoScaleDimensions(object container, SizeF dimensions)
        {
            ((ContainerControl)container).AutoScaleDimensions = dimensions;
        }

        /// <summary>
        /// The scale mode chooses whether the scaling ratio comes from DPI (Dpi) or from font size
        /// (Font).
        /// </summary>
        internal static void SetAutoScaleMode(object container, AutoScaleMode mode)
        {
            ((ContainerControl)container).AutoScaleMode = mode;
        }

        /// <summary>
        /// ClientSize excludes the border and title bar, so the outer form ends up larger than this
        /// value.
        /// </summary>
        internal static void SetClientSize(object form, System.Drawing.Size size)
        {
            ((Form)form).ClientSize = size;
        }

        internal static object GetChildControls(object control)
        {
            return ((System.Windows.Forms.Control)control).Controls;
        }

        internal static object GetIconOptions(object form)
        {
            return ((XtraForm)form).IconOptions;
        }

        /// <summary>
        /// GetObject returns null when no resource has the given name, so SetIcon may receive null.
        /// </summary>
        internal static object GetResourceObject(object resources, object name)
        {
            return ((System.Resources.ResourceManager)resources).GetObject((string)name);
        }

        internal static void SetIcon(object iconOptions, object icon)
        {
            ((BaseFormIconOptions)iconOptions).Icon = (System.Drawing.Icon)icon;
        }

        internal static void SetFormName(object control, object name)
        {
            ((System.Windows.Forms.Control)control).Name = (string)name;
        }

        /// <summary>
        /// Attaches the ribbon control to the RibbonForm that hosts it.
        /// </summary>
        internal static void SetRibbon(object form, object ribbon)
        {
            ((RibbonForm)form).Ribbon = (RibbonControl)ribbon;
        }

        /// <summary>
        /// The start position only has an effect if it is set before the form is first shown.
        /// </summary>
        internal static void SetStartPosition(object form, FormStartPosition position)
        {
            ((Form)form).StartPosition = position;
        }

        /// <summary>
        /// Load fires before the form is first displayed, so the handler can fill controls while
        /// they are still hidden.
        /// </summary>
        internal static void AddLoadHandler(object form, object handler)
        {
            ((Form)form).Load += (EventHandler)handler;
        }

        /// <summary>
        /// Passing true applies the pending layout at once, while false only lifts the suspension
        /// and leaves the layout pass for later.
        /// </summary>
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((System.Windows.Forms.Control)control).ResumeLayout(performLayout);
        }

        /// <summary>
        /// Forces an immediate layout pass, which is useful after ResumeControlLayout was called
        /// with false.
        /// </summary>
        internal static void PerformControlLayout(object control)
        {
            ((System.Windows.Forms.Control)control).PerformLayout();
        }

        /// <summary>
        /// Ends the batch started by BeginControlInit, and the component then applies the
        /// properties that were set in between.
        /// </summary>
        internal static void EndControlInit(object component)
        {
            ((ISupportInitialize)component).EndInit();
        }

        /// <summary>
        /// Closes the suspension opened by SuspendFormLayout and uses the same performLayout
        /// meaning as ResumeControlLayout.
        /// </summary>
        internal static void ResumeFormLayout(object form, bool performLayout)
        {
            ((XtraForm)form).ResumeLayout(performLayout);
        }

        internal static void PerformLayoutRefresh(object control)
        {
            ((System.Windows.Forms.Control)control).PerformLayout();
        }

        /// <summary>
        /// Gives the team's Guid, so it can be compared with the one from GetConfigTeamId.
        /// </summary>
        internal static Guid GetTeamId(object team)
        {
            return ((Team)team).ID;
        }

        internal static Guid GetConfigTeamId(object item)
        {
            // The cast demands a GlobalConfig.ConfigurationItem, and the result is its stored team
            // Guid.
            return ((GlobalConfig.ConfigurationItem)item).TeamId;
        }

        internal static bool AreGuidsEqual(Guid first, Guid second)
        {
            // Guid equality compares all 128 bits by value, so two separately created but
            // identical Guids compare as equal.
            return first == second;
        }
    }
}
