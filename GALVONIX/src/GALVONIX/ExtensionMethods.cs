/*
 * Turns a DataGridView's non-public DoubleBuffered property on or off through reflection, which
 * reduces flicker when enabled.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace GALVONIX
{
    public static class ExtensionMethods
    {
        public static void DoubleBuffered(this DataGridView dgv, bool setting)
        {
            Type dgvType = dgv.GetType();
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
    }
}
