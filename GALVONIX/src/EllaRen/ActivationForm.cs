/*
 * Shows the activation control, which fills the whole form, and closes the form when the control
 * signals close.
 */
using System;
using System.Windows.Forms;

using QlmControls;

namespace EllaRen
{
    public partial class ActivationForm : Form
    {
        public ActivationForm()
        {
            InitializeComponent();
        }

        private void ActivationForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to the control's QlmClose event in InitializeComponent.
        /// </summary>
        private void qlmWebBasicActivationControl1_QlmClose()
        {
            this.Close();
        }
    }
}
