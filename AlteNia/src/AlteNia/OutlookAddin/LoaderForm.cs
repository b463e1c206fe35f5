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
				lblStatus.BeginInvoke(new MethodInvoker(delegate
				{
					lblStatus.Text = Text;
				}));
			}
			catch
			{
			}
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

namespace Localization
{
	[global::System.Diagnostics.DebuggerNonUserCode]
	[global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	internal class LocalizedResources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LocalizedResources()
		{
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager((string)global::i.StringTable.abp(5229), typeof(LocalizedResources).Assembly);
				}
				return resourceMan;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static global::System.Globalization.CultureInfo GetResourceCulture()
		{
			return resourceCulture;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetResourceCulture(object value)
		{
			resourceCulture = (global::System.Globalization.CultureInfo)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static global::System.Drawing.Icon GetIconOne()
		{
			return (global::System.Drawing.Icon)ResourceManager.GetObject((string)global::i.StringTable.abp(3408), resourceCulture);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static global::System.Drawing.Icon GetIconTwo()
		{
			return (global::System.Drawing.Icon)ResourceManager.GetObject((string)global::i.StringTable.abp(3436), resourceCulture);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static global::System.Drawing.Icon GetIconThree()
		{
			return (global::System.Drawing.Icon)ResourceManager.GetObject((string)global::i.StringTable.abp(3464), resourceCulture);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static global::System.Drawing.Icon GetIconFour()
		{
			return (global::System.Drawing.Icon)ResourceManager.GetObject((string)global::i.StringTable.abp(3498), resourceCulture);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static global::System.Drawing.Bitmap GetBitmap()
		{
			return (global::System.Drawing.Bitmap)ResourceManager.GetObject((string)global::i.StringTable.abp(3522), resourceCulture);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetString2()
		{
			return ResourceManager.GetString((string)global::i.StringTable.abp(3540), resourceCulture);
		}
	}
}

namespace AlteNia.OutlookAddin.Properties
{
	[global::System.Diagnostics.DebuggerNonUserCode]
	[global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Resources()
		{
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::System.Resources.ResourceManager("AlteNia.OutlookAddin.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static global::System.Globalization.CultureInfo GetResourceCulture()
		{
			return resourceCulture;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetResourceCulture(object value)
		{
			resourceCulture = (global::System.Globalization.CultureInfo)value;
		}
	}
	[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.2.0.0")]
	internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)global::System.Configuration.SettingsBase.Synchronized(new Settings());

		public static Settings Default
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return defaultInstance;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Settings()
		{
		}
	}
}
