using System.Runtime.CompilerServices;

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
