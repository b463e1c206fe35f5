namespace GALVONIX {
    public partial class ChartForm : DevExpress.XtraBars.Ribbon.RibbonForm {
    }
}
