namespace GALVONIX
{
    partial class ChartForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraCharts.ChartControl chartControl;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown chartGallery;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown layoutGallery;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown seriesGallery;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown dataGallery;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown styleGallery;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown templateGallery;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown viewGallery;
        private DevExpress.XtraCharts.UI.ChartBarController barController;
        private DevExpress.XtraCharts.UI.CreateBarBaseItem createBarItem;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown barGallery;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraCharts.UI.CreateLineBaseItem createLineItem;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown lineGallery;
        private DevExpress.XtraCharts.UI.CreatePieBaseItem createPieItem;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown pieGallery;
        private DevExpress.XtraCharts.UI.CreateRotatedBarBaseItem createRotatedBarItem;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown rotatedBarGallery;
        private DevExpress.XtraCharts.UI.CreateAreaBaseItem createAreaItem;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown areaGallery;
        private DevExpress.XtraCharts.UI.CreateOtherSeriesTypesBaseItem createOtherSeriesItem;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown otherSeriesGallery;
        private DevExpress.XtraCharts.UI.ChangePaletteGalleryBaseItem changePaletteItem;
        private DevExpress.XtraBars.Commands.CommandBarGalleryDropDown paletteGallery;
        private DevExpress.XtraCharts.UI.ChangeAppearanceGalleryBaseItem changeAppearanceItem;
        private DevExpress.XtraCharts.UI.RunDesignerChartItem runDesignerItem;
        private DevExpress.XtraCharts.UI.SaveAsTemplateChartItem saveAsTemplateItem;
        private DevExpress.XtraCharts.UI.LoadTemplateChartItem loadTemplateItem;
        private DevExpress.XtraCharts.UI.PrintPreviewChartItem printPreviewItem;
        private DevExpress.XtraCharts.UI.PrintChartItem printItem;
        private DevExpress.XtraCharts.UI.CreateExportBaseItem createExportItem;
        private DevExpress.XtraCharts.UI.ExportToPDFChartItem exportPdfItem;
        private DevExpress.XtraCharts.UI.ExportToHTMLChartItem exportHtmlItem;
        private DevExpress.XtraCharts.UI.ExportToMHTChartItem exportMhtItem;
        private DevExpress.XtraCharts.UI.ExportToXLSChartItem exportXlsItem;
        private DevExpress.XtraCharts.UI.ExportToXLSXChartItem exportXlsxItem;
        private DevExpress.XtraCharts.UI.ExportToRTFChartItem exportRtfItem;
        private DevExpress.XtraCharts.UI.CreateExportToImageBaseItem createExportImageItem;
        private DevExpress.XtraCharts.UI.ExportToBMPChartItem exportBmpItem;
        private DevExpress.XtraCharts.UI.ExportToGIFChartItem exportGifItem;
        private DevExpress.XtraCharts.UI.ExportToJPEGChartItem exportJpegItem;
        private DevExpress.XtraCharts.UI.ExportToPNGChartItem exportPngItem;
        private DevExpress.XtraCharts.UI.ExportToTIFFChartItem exportTiffItem;
        private DevExpress.XtraCharts.UI.ChartRibbonPageCategory ribbonPageCategory;
        private DevExpress.XtraCharts.UI.CreateChartOtherRibbonPage chartOtherRibbonPage;
        private DevExpress.XtraCharts.UI.ChartPrintExportRibbonPageGroup printExportPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox comboBoxRepository;
        private DevExpress.XtraBars.BarEditItem comboBarItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPage sizablePage1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;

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
    }
}
