/*
 * Builds the chart window: a ribbon page group with two buttons, a chart filling the client area,
 * and SetupChart wired to run on Load.
 */
using DevExpress.XtraBars.Ribbon;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALVONIX
{
    public partial class ChartForm : RibbonForm
    {
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(ChartForm));
            this.ribbonPageGroup1 = new RibbonPageGroup();
            this.sizablePage1 = new RibbonPage();
            this.ribbonControl = new RibbonControl();
            this.barButtonItem1 = new global::DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new global::DevExpress.XtraBars.BarButtonItem();
            this.chartControl = new global::DevExpress.XtraCharts.ChartControl();
            this.comboBoxRepository = new global::DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.comboBarItem = new global::DevExpress.XtraBars.BarEditItem();
            ((global::System.ComponentModel.ISupportInitialize)this.ribbonControl).BeginInit();
            this.SuspendLayout();
            
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem1);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem2);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "ribbonPageGroup1";

            this.sizablePage1.Groups.AddRange(new RibbonPageGroup[] { this.ribbonPageGroup1 });
            this.sizablePage1.Name = "sizablePage1";
            this.sizablePage1.Text = "sizablePage1";

            this.chartControl.Dock = DockStyle.Fill;
            this.chartControl.Name = "chartControl";

            this.comboBarItem.Caption = "Value";
            this.comboBarItem.Edit = this.comboBoxRepository;
            this.comboBarItem.Name = "comboBarItem";

            this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(884, 539);
            this.Controls.Add(this.chartControl);
            this.Controls.Add(this.ribbonControl);

            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "ChartForm";
            this.Ribbon = this.ribbonControl;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Charts";
            this.Load += new EventHandler(this.SetupChart);

            ((ISupportInitialize)this.ribbonControl).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
