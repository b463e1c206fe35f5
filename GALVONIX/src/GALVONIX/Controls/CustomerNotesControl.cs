/*
 * A customer notes editor: a memo box whose content is exposed as EditValue, a button that writes
 * a header of the current user's contact, date and time above the notes, and a label whose
 * double-click copies the notes to the clipboard and shows them in a message box. The button
 * handler rewrites the memo text and puts the caret after the header, so typing goes straight into
 * the new entry. The clipboard handler only reads EditValue and changes nothing.
 */
#pragma warning disable 1591

namespace GALVONIX.Controls
{
    using System;
    using System.Windows.Forms;
    
    using DevExpress.XtraEditors;
    
    /// <summary>
    /// Control for basic customer notes functionality.
    /// </summary>
    public partial class CustomerNotesControl : DevExpress.XtraEditors.XtraUserControl, Editing.IEditValueHolder
    {
        /// <summary>
        /// Application singleton captured at construction; the header reads the current user's
        /// contact from it.
        /// </summary>
        private Act.UI.ActApplication _app;
        #region IEditable

        /// <summary>
        /// Get/Set the EditValue.
        /// </summary>
        public object EditValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Forwards straight to the memo, so the control holds no value of its own and
                // reads always see the latest typed text.
                return this.notesMemoEdit.EditValue;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.notesMemoEdit.EditValue = value;
            }
        }

        #endregion IEditable
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CustomerNotesControl()
        {
            this._app = Act.UI.ActApplication.Instance;
            this.InitializeComponent();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CopyNotesToClipboard(object sender, System.EventArgs e)
        {
            // A null EditValue adds nothing, so the copied text is at least the prefix and a
            // newline.
            string notes = string.Concat(GetLocalizedString(13418), this.EditValue?.ToString(), Environment.NewLine);
            // SetText rejects empty text and needs an STA thread; the trailing newline keeps the
            // text non-empty.
            Clipboard.SetText(notes);
            // The notes text already ends in a newline, so two more newlines leave two blank lines
            // before the localized message; the caption comes from
            // Resources.AppInfo.GetStringValue4.
            XtraMessageBox.Show(string.Concat(notes, Environment.NewLine, Environment.NewLine, GetLocalizedString(47760)), Resources.AppInfo.GetStringValue4(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void copyButton_Click(object sender, System.EventArgs e)
        {
            // Whitespace-only notes count as empty and are replaced by the header alone.
            if (!string.IsNullOrEmpty(this.notesMemoEdit.Text.Trim()))
            {
                // Three newlines leave two blank lines between the header and the old notes, e.g.
                // notes "Call back" become the header, blank, blank, "Call back"; a null contact
                // adds nothing to the header.
                this.notesMemoEdit.Text = string.Concat(new string[]
                {
                    GetLocalizedString(43398),
                    this._app.ActFramework.CurrentUser.Contact?.ToString(),
                    GetLocalizedString(43410),
                    DateTime.Now.ToShortDateString(),
                    GetLocalizedString(43424),
                    DateTime.Now.ToShortTimeString(),
                    Environment.NewLine,
                    Environment.NewLine,
                    Environment.NewLine,
                    this.notesMemoEdit.Text
                });
            }
            else
            {
                // Any old whitespace is dropped, and the single trailing newline leaves an empty
                // line after the header for the caret.
                this.notesMemoEdit.Text = string.Concat(new string[]
                {
                    GetLocalizedString(43398),
                    this._app.ActFramework.CurrentUser.Contact?.ToString(),
                    GetLocalizedString(43410),
                    DateTime.Now.ToShortDateString(),
                    GetLocalizedString(43424),
                    DateTime.Now.ToShortTimeString(),
                    Environment.NewLine
                });
            }
            // Index 1 is the second line, the one after the header's first newline; a result of -1
            // means no such line, and the selection is left unchanged.
            int index = this.notesMemoEdit.GetFirstCharIndexFromLine(1);
            if (index > -1)
            {
                this.notesMemoEdit.Select(index, 0);
            }
            // Moves focus from the clicked button to the memo so typing lands at the caret.
            this.ActiveControl = this.notesMemoEdit;
        }
    }
}

#pragma warning restore 1591
