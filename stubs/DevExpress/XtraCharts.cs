// Stand-in for the UI control library's chart (DevExpress.XtraCharts), a renderer: a plain
// control that holds its titles and series, each series' points read from its data source
// (argument from ArgumentDataMember, value from the first of ValueDataMembers). Nothing is
// drawn. The ribbon chart items (DevExpress.XtraCharts.UI) are bare types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
    public enum ViewType { Bar, Line, Pie }

    public enum ScaleType { Auto, Qualitative, Numerical, DateTime }

    public enum ChartTitleDockStyle { Top, Bottom, Left, Right }

    public class ChartTitle
    {
        public string Text { get; set; }
        public StringAlignment Alignment { get; set; }
        public Color TextColor { get; set; }
        public Font Font { get; set; }
        public int Indent { get; set; }
        public ChartTitleDockStyle Dock { get; set; }
        public bool EnableAutoHiding { get; set; }
    }

    public class SeriesLabel
    {
        public bool Visible { get; set; } = true;
    }

    public class SeriesPoint
    {
        public SeriesPoint(object argument, double value)
        {
            Argument = argument;
            Value = value;
        }
        public object Argument { get; }
        public double Value { get; }
    }

    public class ValueDataMemberCollection : Collection<string>
    {
        public void AddRange(string[] members)
        {
            foreach (string member in members)
                Add(member);
        }
    }

    public class Series
    {
        public Series(string name, ViewType viewType)
        {
            Name = name;
            ViewType = viewType;
        }

        public string Name { get; set; }
        public ViewType ViewType { get; }
        public object DataSource { get; set; }
        public ScaleType ArgumentScaleType { get; set; }
        public string ArgumentDataMember { get; set; }
        public ValueDataMemberCollection ValueDataMembers { get; } = new ValueDataMemberCollection();
        public SeriesLabel Label { get; } = new SeriesLabel();

        /// <summary>One point per record of DataSource; a record whose value is not a number
        /// gives no point.</summary>
        public List<SeriesPoint> Points
        {
            // Every read builds a new list from DataSource. A point added to the returned list is
            // therefore lost at the next read, unlike the library, whose Points collection keeps
            // points added to it. Only the first value member is read. A value that does not parse
            // as a number in the current culture is skipped, not kept as an empty point.
            get
            {
                List<SeriesPoint> points = new List<SeriesPoint>();
                IList records = DataSource == null ? null : ListBindingHelper.GetList(DataSource) as IList;
                if (records == null || ValueDataMembers.Count == 0)
                    return points;
                PropertyDescriptorCollection members = ListBindingHelper.GetListItemProperties(DataSource);
                PropertyDescriptor argument = ArgumentDataMember == null ? null : members.Find(ArgumentDataMember, false);
                PropertyDescriptor value = members.Find(ValueDataMembers[0], false);
                foreach (object record in records)
                {
                    if (value != null && double.TryParse(Convert.ToString(value.GetValue(record), CultureInfo.CurrentCulture), NumberStyles.Any, CultureInfo.CurrentCulture, out double number))
                        points.Add(new SeriesPoint(argument?.GetValue(record), number));
                }
                return points;
            }
        }
    }

    public class ChartControl : Control, ISupportInitialize
    {
        public List<Series> Series { get; } = new List<Series>();
        public List<ChartTitle> Titles { get; } = new List<ChartTitle>();
        /// <summary>
        /// BeginInit and EndInit do nothing in this stub. In the library's chart they hold back
        /// updates until initialization ends. Here nothing is drawn, so there is nothing to hold
        /// back.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraCharts.UI
{
    public class ChartBarController : Component { }
    public class CreateBarBaseItem : XtraBars.BarButtonItem { }
    public class CreateLineBaseItem : XtraBars.BarButtonItem { }
    public class CreatePieBaseItem : XtraBars.BarButtonItem { }
    public class CreateRotatedBarBaseItem : XtraBars.BarButtonItem { }
    public class CreateAreaBaseItem : XtraBars.BarButtonItem { }
    public class CreateOtherSeriesTypesBaseItem : XtraBars.BarButtonItem { }
    public class ChangePaletteGalleryBaseItem : XtraBars.BarButtonItem { }
    public class ChangeAppearanceGalleryBaseItem : XtraBars.BarButtonItem { }
    public class RunDesignerChartItem : XtraBars.BarButtonItem { }
    public class SaveAsTemplateChartItem : XtraBars.BarButtonItem { }
    public class LoadTemplateChartItem : XtraBars.BarButtonItem { }
    public class PrintPreviewChartItem : XtraBars.BarButtonItem { }
    public class PrintChartItem : XtraBars.BarButtonItem { }
    public class CreateExportBaseItem : XtraBars.BarButtonItem { }
    public class ExportToPDFChartItem : XtraBars.BarButtonItem { }
    public class ExportToHTMLChartItem : XtraBars.BarButtonItem { }
    public class ExportToMHTChartItem : XtraBars.BarButtonItem { }
    public class ExportToXLSChartItem : XtraBars.BarButtonItem { }
    public class ExportToXLSXChartItem : XtraBars.BarButtonItem { }
    public class ExportToRTFChartItem : XtraBars.BarButtonItem { }
    public class CreateExportToImageBaseItem : XtraBars.BarButtonItem { }
    public class ExportToBMPChartItem : XtraBars.BarButtonItem { }
    public class ExportToGIFChartItem : XtraBars.BarButtonItem { }
    public class ExportToJPEGChartItem : XtraBars.BarButtonItem { }
    public class ExportToPNGChartItem : XtraBars.BarButtonItem { }
    public class ExportToTIFFChartItem : XtraBars.BarButtonItem { }
    public class ChartRibbonPageCategory : Component { }
    public class CreateChartOtherRibbonPage : XtraBars.Ribbon.RibbonPage { }
    public class ChartPrintExportRibbonPageGroup : XtraBars.Ribbon.RibbonPageGroup { }
}
