/*
 * Supports a ribbon settings form: it disposes the form's components, lets the Delete key remove
 * the focused grid row, and edits the stored form template in a modal dialog, starting from a
 * default when none is stored.
 */
namespace GALVONIX
{
    using System;
    using System.Windows.Forms;
    using GALVONIX.Forms;


    public partial class AdminSettingsForm: DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void HandleGridPreviewKeyDown( object sender, PreviewKeyDownEventArgs e )
        {
            // The sender is cast to GridControl, so this handler suits only grid controls; the
            // focused view may be a detail view.
            DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView) ((DevExpress.XtraGrid.GridControl) sender).FocusedView;
            if( e.KeyCode == Keys.Delete )
            {
                view.DeleteRow( view.FocusedRowHandle );
            }
        }

        private void EditTemplate( object sender, EventArgs e )
        {
            TemplateEditForm frm = new TemplateEditForm();
            try
            {
                frm.Template = Config.FormSettings.TemplateData;

                // With no stored template, the editor opens on the default configuration.
                if( frm.Template == null )
                {
                    frm.Template = (string)GetDefaultConfig();
                }

                // Anything but OK keeps the stored template unchanged.
                if( frm.ShowDialog() != DialogResult.OK )
                    return;

                Config.FormSettings.TemplateData = frm.Template;
            }
            finally
            {
                // Runs on the early cancel return too, so the dialog is always disposed.
                if( frm != null )
                    frm.Dispose();
            }
        }
    }
}
