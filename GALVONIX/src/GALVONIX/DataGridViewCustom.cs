/*
 * A DataGridView that catches any exception thrown while painting and requests another repaint
 * instead of letting it propagate.
 */
using DevExpress.XtraGrid.Columns;
using System;
using System.Windows.Forms;

namespace GALVONIX
{
    public class DataGridViewCustom : DataGridView
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                base.OnPaint(e);
            }
            catch (Exception)
            {
                Invalidate();
            }
        }
    }
}
