using DevExpress.XtraBars.Ribbon;
using System;
using System.Collections.Generic;

namespace GALVONIX
{
    public partial class ChartForm : RibbonForm
    {
        public ChartForm()
        {
            InitializeComponent();
            BuildChartRibbonGalleries();
        }
        /// <summary>
        /// Must be set before SetupChart runs, together with Columns.
        /// </summary>
        public object DataSource;
        private List<string> columnNames;
        public List<string> Columns
        {
            get { return columnNames; }
            set { columnNames = value; }
        }

        private void SetupChart(object sender, EventArgs e)
        {
            try
            {
                ApplyChartTitle(Columns[Columns.Count - 1]);
                DevExpress.XtraCharts.Series seriesPie1 = new DevExpress.XtraCharts.Series("Summary", DevExpress.XtraCharts.ViewType.Pie);
                chartControl.Series.Add(seriesPie1);

                seriesPie1.DataSource = DataSource;
                seriesPie1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Auto;
                seriesPie1.ArgumentDataMember = Columns[0];
                // The first chart plots the last column against the first; the title set above
                // names it.
                seriesPie1.ValueDataMembers.AddRange(new string[] { Columns[Columns.Count - 1] });
                seriesPie1.Label.Visible = false;

                comboBoxRepository.Items.Clear();
                comboBoxRepository.Items.AddRange(Columns.ToArray());
                // The drop-down gets its items and handler only if every step above succeeds.
                comboBoxRepository.SelectedIndexChanged += OnSeriesSourceChanged;
            }
            catch { }
        }
        void ApplyChartTitle(string chartTitle)
        {
            try
            {
                // Clearing first means each call replaces the title instead of stacking another.
                chartControl.Titles.Clear();
                // Create a chart title.
                DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
                // Add the title to the Titles collection.
                chartControl.Titles.Add(chartTitle1);
                // Set the title text.
                chartTitle1.Text = $"{chartTitle}";
                // Specify the alignment for the title. It can be aligned to the left, right or center.
                chartTitle1.Alignment = System.Drawing.StringAlignment.Center;
                // Specify the text color.
                chartTitle1.TextColor = System.Drawing.Color.DarkGray;
                // Specify the font for the text.
                chartTitle1.Font = new System.Drawing.Font("Segoe UI", 14, System.Drawing.FontStyle.Bold);
                // Specify the indent between the title and the chart's bounds.
                chartTitle1.Indent = 10;
                // Specify the dock target for the title.
                chartTitle1.Dock = DevExpress.XtraCharts.ChartTitleDockStyle.Top;

                chartTitle1.EnableAutoHiding = true;
            }
            catch { }
        }
        private void OnSeriesSourceChanged(object sender, EventArgs e)
        {
            object colName = null;
            string colStr = null;
            try
            {
                // A failed cast or a null selection leaves the current chart unchanged.
                colName = ((DevExpress.XtraEditors.ComboBoxEdit)sender).SelectedItem;
                colStr = colName.ToString();
            }
            catch { return; }
            if (string.IsNullOrEmpty(colStr))
                return;
            try
            {
                // Clearing first keeps a single pie. The new series is added only after it is
                // configured.
                chartControl.Series.Clear();
                DevExpress.XtraCharts.Series seriesPie1 = new DevExpress.XtraCharts.Series("Summary", DevExpress.XtraCharts.ViewType.Pie);

                seriesPie1.DataSource = DataSource;
                seriesPie1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Auto;
                // The argument is always the first column, whatever is picked. An empty or null
                // Columns throws here, and the catch leaves the chart without a series.
                seriesPie1.ArgumentDataMember = Columns[0];
                seriesPie1.ValueDataMembers.AddRange(new string[] { colStr });
                seriesPie1.Label.Visible = false;
                chartControl.Series.Add(seriesPie1);
                ApplyChartTitle(colStr);
            }
            catch { }
        }
        /// <summary>
        /// Puts the value column picker on the ribbon's page.
        /// </summary>
        void BuildChartRibbonGalleries()
        {
            ribbonPageGroup1.ItemLinks.Add(comboBarItem);
            ribbonControl.Pages.Add(sizablePage1);
        }
        private void OnItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }
    }
}
