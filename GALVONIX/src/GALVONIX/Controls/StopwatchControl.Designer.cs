namespace GALVONIX.Controls
{
    partial class StopwatchControl
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonStartStop = new System.Windows.Forms.Button();
            this.timeSpanEditTimer = new DevExpress.XtraEditors.TimeSpanEdit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSpanEditTimer.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonReset
            // 
            this.buttonReset.BackgroundImage = global::Resources.AppInfo.GetBitmapImage39();
            this.buttonReset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonReset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonReset.Location = new System.Drawing.Point(168, 1);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(23, 21);
            this.buttonReset.TabIndex = 18;
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.ButtonReset_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.BackgroundImage = global::Resources.AppInfo.GetBitmapImage32();
            this.buttonOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonOK.Location = new System.Drawing.Point(145, 1);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(23, 21);
            this.buttonOK.TabIndex = 17;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // buttonStartStop
            // 
            this.buttonStartStop.BackgroundImage = global::Resources.AppInfo.GetBitmapImage35();
            this.buttonStartStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonStartStop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonStartStop.Location = new System.Drawing.Point(122, 1);
            this.buttonStartStop.Name = "buttonStartStop";
            this.buttonStartStop.Size = new System.Drawing.Size(23, 21);
            this.buttonStartStop.TabIndex = 16;
            this.buttonStartStop.UseVisualStyleBackColor = true;
            this.buttonStartStop.Click += new System.EventHandler(this.ButtonStartStop_Click);
            // 
            // timeSpanEditTimer
            // 
            this.timeSpanEditTimer.EditValue = System.TimeSpan.Parse("00:00:00");
            this.timeSpanEditTimer.Location = new System.Drawing.Point(4, 2);
            this.timeSpanEditTimer.Name = "timeSpanEditTimer";
            this.timeSpanEditTimer.Properties.Appearance.Options.UseTextOptions = true;
            this.timeSpanEditTimer.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.timeSpanEditTimer.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.timeSpanEditTimer.Properties.AllowDropDownWhenReadOnly = DevExpress.Utils.DefaultBoolean.False;
            this.timeSpanEditTimer.Properties.AllowEditDays = false;
            this.timeSpanEditTimer.Properties.AllowEditHours = false;
            this.timeSpanEditTimer.Properties.AllowEditMinutes = false;
            this.timeSpanEditTimer.Properties.AllowEditSeconds = false;
            this.timeSpanEditTimer.Properties.AllowFocused = false;
            this.timeSpanEditTimer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.timeSpanEditTimer.Properties.MaskSettings.Set("MaskManagerSignature", "opened=MaskType.RegEx;noname=direct");
            this.timeSpanEditTimer.Properties.ReadOnly = true;
            this.timeSpanEditTimer.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.timeSpanEditTimer.Properties.SuppressMouseEventOnOuterMouseClick = true;
            this.timeSpanEditTimer.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.timeSpanEditTimer.Size = new System.Drawing.Size(112, 20);
            this.timeSpanEditTimer.TabIndex = 15;
            // 
            // StopwatchControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonStartStop);
            this.Controls.Add(this.timeSpanEditTimer);
            this.Name = "StopwatchControl";
            this.Size = new System.Drawing.Size(194, 24);
            ((System.ComponentModel.ISupportInitialize)(this.timeSpanEditTimer.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #region Controls

        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonStartStop;
        private DevExpress.XtraEditors.TimeSpanEdit timeSpanEditTimer;

        #endregion

    }
}
