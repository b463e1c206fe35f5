/*
 * Shows a borderless 350x101 status window with a label and an image box; callers push progress
 * text through SetText, which queues the label update and briefly pauses so each message is
 * visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using i;

namespace AlteNia.OutlookAddin
{
	public class LoaderForm : Form
	{
		private IContainer components = null;

		private PictureBox pictureBox;

		public Label lblStatus;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LoaderForm()
		{
			InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoaderForm_Load(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetText(string Text)
		{
			try
			{
				// BeginInvoke queues the update on the label's UI thread without waiting, and any
				// exception it raises is swallowed.
				lblStatus.BeginInvoke(new MethodInvoker(delegate
				{
					lblStatus.Text = Text;
				}));
			}
			catch
			{
			}
			// Pumping messages lets the queued text paint even when called on the UI thread; the
			// 200 ms sleep then blocks the caller on every call.
			Application.DoEvents();
			Thread.Sleep(200);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			lblStatus = new System.Windows.Forms.Label();
			pictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)pictureBox).BeginInit();
			SuspendLayout();
			lblStatus.AutoSize = true;
			lblStatus.Location = new System.Drawing.Point(6, 73);
			lblStatus.Name = (string)StringTable.abp(3306);
			lblStatus.Size = new System.Drawing.Size(0, 13);
			lblStatus.TabIndex = 5;
			pictureBox.InitialImage = null;
			pictureBox.Location = new System.Drawing.Point(151, 12);
			pictureBox.Name = (string)StringTable.abp(3328);
			pictureBox.Size = new System.Drawing.Size(48, 42);
			pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			pictureBox.TabIndex = 4;
			pictureBox.TabStop = false;
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(350, 101);
			Controls.Add(lblStatus);
			Controls.Add(pictureBox);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = (string)StringTable.abp(3354);
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			base.Text = (string)StringTable.abp(3378);
			Load += LoaderForm_Load;
			((System.ComponentModel.ISupportInitialize)pictureBox).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
